// Replacement for Zenlelio.WELVIREL.PiWeb.Common's ByteArrayEqualityComparer, outside code that
// can't be had here: only the member that the licensing client calls.

namespace Zenlelio.WELVIREL.PiWeb.Common.Comparer
{
  public static class ByteArrayEqualityComparer
  {
    /// <summary>
    /// True when both arrays are null, or both hold the same bytes in the same order.
    /// </summary>
    public static bool StaticEquals(byte[] x, byte[] y)
    {
      if (x == null || y == null)
        return x == y;
      if (x.Length != y.Length)
        return false;

      for (int i = 0; i < x.Length; i++)
      {
        if (x[i] != y[i])
          return false;
      }

      return true;
    }
  }
}
