namespace MITALOR.Project.Properties
{
  /// <summary>
  /// Bits of IPrecastElement.Edges for the edges in x direction: X2 = edge C3, X1 = edge C1.
  /// </summary>
  public static class Edge
  {
    public const int X2 = 1;
    public const int X1 = 2;
  }
}
