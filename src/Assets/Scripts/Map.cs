/*
 * Loads a rendered image and its depth values from two comma-separated text files in the working
 * directory, and paints each pixel as a colored tile on the child Tilemap. The user can then pan
 * and zoom the main camera, and read a pixel's depth by hovering over it or typing its
 * coordinates. Start saves the camera's starting position and size for resetCam, then calls load,
 * which fills framebuffer before zbuffer. Both readers flip the row index, so row 0 of each file
 * lands at the highest y.
 */
using System.Globalization;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;

public class Map : MonoBehaviour
{
    public Grid grid;
    private Tilemap map;
    public Tile t;
    public TextMeshProUGUI text;
    public double[,] zbuffer;
    public Color[,] framebuffer;
    public int screenWidth = 500;
    public int screenHeight = 500;

    public TMP_InputField inx;
    public TMP_InputField iny;

    // Start is called before the first frame update
    void Start()
    {
        map = GetComponentInChildren<Tilemap>();
        grid = gameObject.GetComponent<Grid>();
        ogPos = Camera.main.transform.position;
        ogSize = Camera.main.orthographicSize;
        load();
    }

    void readColor()
    {
        //RGB

        framebuffer = new Color[screenHeight, screenWidth];
        // Each line is one image row of screenWidth comma-separated entries, each a
        // space-separated "r g b" triple of 0–255 integers; a component that fails to parse stays
        // 0.
        StreamReader sr = new("f_buffer_all.txt");

        for (int i = 0; i < screenHeight; i++)
        {
            string[] splitLine = sr.ReadLine().Split(',');

            for (int j = 0; j < screenWidth; j++)
            {
                string[] rgbVals = splitLine[j].Split(' ');
                int num;

                Color ourColor = new();
                if (int.TryParse(rgbVals[0], out num))
                {
                    ourColor.r = num / 255f;
                }
                if (int.TryParse(rgbVals[1], out num))
                {
                    ourColor.g = num / 255f;
                }
                if (int.TryParse(rgbVals[2], out num))
                {
                    ourColor.b = num / 255f;
                }

                ourColor.a = 1;
                // With screenHeight 500, file row 0 becomes y 499 and row 499 becomes y 0, because
                // tilemap y grows upward.
                int y = screenHeight - 1 - i;
                int x = j;

                framebuffer[y, x] = ourColor;

                // The tile cell equals the pixel index, so cells from GetMousePosition index
                // framebuffer and zbuffer directly.
                map.SetTile(new Vector3Int(x, y), t);
                map.SetColor(new Vector3Int(x, y), ourColor);
            }
        }
        sr.Close();
    }
    public void load()
    {
        readColor();
        readZ();
    }
    public void loadCustomPoint()
    {
        int x, y;
        if (int.TryParse(inx.text, out x) && int.TryParse(iny.text, out y)
            && x >= 0 && x < screenWidth && y >= 0 && y < screenHeight)
        {
            // The typed y is in file-row order and is flipped to cell space; typing (3, 0) looks
            // up cell (3, 499), and setText flips it back to show (3,0).
            setText(new Vector3Int(x, screenHeight - 1 - y));
        }
        else
            text.text = "enter valid point";
    }
    void readZ()
    {
        zbuffer = new double[screenHeight, screenWidth];
        StreamReader sr = new("z_buffer_all.txt");

        for (int i = 0; i < screenHeight; i++)
        {
            string[] splitLine = sr.ReadLine().Split(',');

            for (int j = 0; j < screenWidth; j++)
            {
                double newz;
                int y = screenHeight - 1 - i;
                int x = j;
                // Invariant culture makes "0.5" parse the same under any system locale; an entry
                // that fails to parse leaves 0 in that cell.
                if (double.TryParse(splitLine[j], NumberStyles.Float, CultureInfo.InvariantCulture, out newz))
                {
                    zbuffer[y, x] = newz;
                }
            }
        }
        sr.Close();
    }
    public float minCamSize = 100;
    public float maxCamSize = 280;

    private bool mouseWsHed = true;
    // Update is called once per frame
    void Update()
    {

        Vector3Int mousePos = GetMousePosition();

        // The label changes only when the hovered cell changes and lies inside the image;
        // previousMousePos starts at (0,0), so hovering that cell first shows nothing.
        if (!mousePos.Equals(previousMousePos)
            && (mousePos.x >= 0 && mousePos.x < screenWidth)
            && (mousePos.y >= 0 && mousePos.y < screenHeight))
        {
            setText(mousePos);

        }
        float horizontalInput = Input.GetAxisRaw("Horizontal");
        float verticalInput = Input.GetAxisRaw("Vertical");

        Camera.main.transform.position += new Vector3(horizontalInput, verticalInput) * panSpeed * Time.deltaTime;

        var mouseScroll = Input.mouseScrollDelta;
        if (Mathf.Abs(mouseScroll.y) > 0)
            Camera.main.orthographicSize = Mathf.MoveTowards(Camera.main.orthographicSize,
                                                                mouseScroll.y > 0 ? minCamSize : maxCamSize, zoomSpeed * Time.deltaTime);
    }

    public void resetCam()
    {
        Camera.main.orthographicSize = ogSize;
        Camera.main.transform.position = ogPos;
    }

    public float panSpeed = 50f;
    public float zoomSpeed = 50f;

    [SerializeField] private Tile hoverTile;
    [SerializeField] private RuleTile pathTile;

    private Vector3Int previousMousePos;

    public Vector3 ogPos;
    private float ogSize;
    void setText(Vector3Int mousePos)
    {
        // The displayed row is flipped back to file order, the same space loadCustomPoint accepts.
        text.text = "z: " + zbuffer[mousePos.y, mousePos.x] + "\n(" + mousePos.x + "," + (screenHeight - 1 - mousePos.y) + ")";
        previousMousePos = mousePos;
    }

    Vector3Int GetMousePosition()
    {

        Vector3 world = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        return grid.WorldToCell(world);
    }
}
