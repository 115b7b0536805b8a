// Stand-in for Unity's Tilemap: keeps each cell's tile and colour.
namespace UnityEngine.Tilemaps;

public class Tile { }

public class Tilemap : Component
{
    public Dictionary<Vector3Int, Tile> tiles = new();
    public Dictionary<Vector3Int, Color> colors = new();

    /// <summary>
    /// A null tile is stored here as an entry, while Unity's SetTile clears the cell.
    /// </summary>
    public void SetTile(Vector3Int position, Tile tile) => tiles[position] = tile;

    public void SetColor(Vector3Int position, Color color) => colors[position] = color;
}
