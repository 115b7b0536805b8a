// Stand-in for the Unity host: builds the scene, starts it and feeds it input.
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;

public static class Host
{
    /// <summary>
    /// Puts the Tilemap on a child of the Grid object, so Map finds it through
    /// GetComponentInChildren. The camera sits at (250, 250) with size 250 over 500 pixels, so one
    /// world unit is 2*250/500 = 1 pixel and screen (3, 497) maps to world (3, 497). Start runs
    /// last because it needs these fields and the camera to be set.
    /// </summary>
    public static Map Build()
    {
        var grid = new GameObject();
        grid.AddComponent<Grid>();
        var tiles = new GameObject();
        tiles.AddComponent<Tilemap>();
        grid.children.Add(tiles);
        var map = grid.AddComponent<Map>();
        map.t = new Tile();
        map.text = new TextMeshProUGUI();
        map.inx = new TMP_InputField();
        map.iny = new TMP_InputField();
        Camera.main = new GameObject().AddComponent<Camera>();
        Camera.main.transform.position = new Vector3(250, 250, -10);
        Camera.main.orthographicSize = 250;
        Camera.main.pixelWidth = Camera.main.pixelHeight = 500;
        map.SendMessage("Start");
        return map;
    }

    /// <summary>
    /// The first word picks the action, and any unknown word does nothing. float.Parse reads
    /// numbers in the current culture. For "point", a missing coordinate becomes null through
    /// ElementAtOrDefault.
    /// </summary>
    public static void Do(Map map, string command)
    {
        var words = command.Split(' ');
        float number(int i) => float.Parse(words[i]);
        switch (words[0])
        {
            case "mouse": Input.mousePosition = new Vector3(number(1), number(2)); frame(map); break;
            case "pan": Input.axes["Horizontal"] = number(1); Input.axes["Vertical"] = number(2); frame(map); break;
            case "scroll": Input.mouseScrollDelta.y = number(1); frame(map); break;
            case "point":
                map.inx.text = words.ElementAtOrDefault(1);
                map.iny.text = words.ElementAtOrDefault(2);
                map.loadCustomPoint();
                break;
            case "reset": map.resetCam(); break;
            case "load": map.load(); break;
        }
    }

    /// <summary>
    /// Runs one Update with deltaTime 1, then clears the axes and scroll so they last a single
    /// frame. The mouse position is not cleared and carries over.
    /// </summary>
    static void frame(Map map)
    {
        Time.deltaTime = 1;
        map.SendMessage("Update");
        Input.axes.Clear();
        Input.mouseScrollDelta = default;
    }

    /// <summary>
    /// Reads commands until input ends and prints the label and camera state after each one.
    /// </summary>
    public static void Main()
    {
        var map = Build();
        string command;
        while ((command = Console.ReadLine()) != null)
        {
            Do(map, command);
            var p = Camera.main.transform.position;
            Console.WriteLine($"{map.text.text}\ncamera ({p.x}, {p.y}, {p.z}) size {Camera.main.orthographicSize}");
        }
    }
}
