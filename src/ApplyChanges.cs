/// <summary>
/// Scope of a change: one terrain, one terrain area, or all areas.
/// </summary>
public enum ApplyChanges
{
    Terrain = 0,
    TerrainArea = 1,
    AllTerrainAreas = 2,
}
