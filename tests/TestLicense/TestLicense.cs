using System;

namespace TestLicense
{
  /// <summary>
  /// The licence of the tests: read by the licensing client through its properties.
  /// </summary>
  public class TestLicense
  {
    public string Licensee => "Test Licensee";

    public byte[] RawLicenseeImage => new byte[] { 1, 2, 3 };

    public DateTime? ExpirationDate => new DateTime(2030, 1, 31);

    public string[] ExcludedLicenses => new[] { "Excluded" };
  }
}
