namespace ExitGames.Client.GUI
{
    /// <summary>
    /// Types of gizmos that can be drawn.
    /// </summary>
    public enum GizmoType
    {
        /// <summary>
        /// Values are implicit from 0; reordering changes stored values.
        /// </summary>
        WireSphere,
        Sphere,
        WireCube,
        Cube,
    }
}
