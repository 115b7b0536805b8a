/*
 * Before any test builds a Map, the static constructor writes two 500 by 500 files. In the colour
 * file, cell (i, j) holds "i%256 j%256 7", and in the depth file it holds i*1000+j plus .5. xUnit
 * creates a new instance for each test, so each test gets a fresh map from Host.Build. The tests
 * check tile painting, the hover and custom-point labels, and camera movement.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Tilemaps;
using Xunit;

public class MapTests
{
    static MapTests()
    {
        var n = Enumerable.Range(0, 500);
        File.WriteAllLines("f_buffer_all.txt", n.Select(i => string.Join(",", n.Select(j => $"{i % 256} {j % 256} 7"))));
        File.WriteAllLines("z_buffer_all.txt", n.Select(i => string.Join(",", n.Select(j => $"{i * 1000 + j}.5"))));
    }

    readonly Map map = Host.Build();

    [Fact]
    public void LoadPaintsTheTopRowIntoTheTopCells()
    {
        var tilemap = map.GetComponentInChildren<Tilemap>();
        // File row 0, column 3 holds "0 3 7" and lands at cell (3, 499). Each value is divided by
        // 255 and alpha is 1.
        Assert.Same(map.t, tilemap.tiles[new Vector3Int(3, 499)]);
        Assert.Equal(new Color { r = 0, g = 3 / 255f, b = 7 / 255f, a = 1 }, tilemap.colors[new Vector3Int(3, 499)]);
        // A German culture uses a decimal comma, so the reload checks that "3.5" still reads as
        // 3.5.
        System.Globalization.CultureInfo.CurrentCulture = new("de");
        map.load();
        Assert.Equal(3.5, map.zbuffer[499, 3]);
    }

    [Fact]
    public void HoverShowsTheDepthAndPointUnderTheMouse()
    {
        Host.Do(map, "mouse 3 497");
        // The mouse at (3, 497) falls in cell (3, 497), which is file row 2, column 3, giving
        // 2*1000+3 plus .5.
        Assert.Equal("z: 2003.5\n(3,2)", map.text.text);
    }

    [Theory]
    [InlineData("point 10 20", "z: 20010.5\n(10,20)")]
    [InlineData("point 10 500", "enter valid point")]
    public void CustomPointShowsItsDepthOrAsksForAValidOne(string command, string label)
    {
        // Row 20, column 10 gives 20*1000+10 plus .5. A row of 500 is past the last row, 499.
        Host.Do(map, command);
        Assert.Equal(label, map.text.text);
    }

    [Fact]
    public void PanZoomAndResetMoveTheCamera()
    {
        // With deltaTime 1, one frame of pan 1 moves x by 50.
        Host.Do(map, "pan 1 0");
        Assert.Equal(new Vector3(300, 250, -10), Camera.main.transform.position);
        Host.Do(map, "scroll 1");
        Assert.Equal(200f, Camera.main.orthographicSize);
        Host.Do(map, "reset");
        Assert.Equal(new Vector3(250, 250, -10), Camera.main.transform.position);
        Assert.Equal(250f, Camera.main.orthographicSize);
        Host.Do(map, "scroll -1");
        Assert.Equal(280f, Camera.main.orthographicSize);
    }
}
