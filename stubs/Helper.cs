// Replacement for the .NET Framework runtime's strong-name API (Microsoft.Runtime.Hosting.Interop),
// which no served package offers here: only the member that the licensing client calls. It
// verifies a file's strong-name signature against the public key in the file's own manifest.

using System;
using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Security.Cryptography;

namespace Microsoft.Runtime.Hosting.Interop
{
  public static class Helper
  {
    /// <summary>
    /// True only when the strong-name signature of the assembly verifies against the public key
    /// of its manifest; this replacement always verifies, whatever <paramref name="forceVerification"/> says.
    /// </summary>
    public static bool VerifyStrongName(string assemblyPath, bool forceVerification)
    {
      byte[] image = File.ReadAllBytes(assemblyPath);
      using (var peReader = new PEReader(new MemoryStream(image)))
      {
        PEHeaders headers = peReader.PEHeaders;
        if (!peReader.HasMetadata)
          return false;

        MetadataReader metadata = peReader.GetMetadataReader();
        if (!metadata.IsAssembly)
          return false;

        byte[] publicKey = metadata.GetBlobBytes(metadata.GetAssemblyDefinition().PublicKey);
        DirectoryEntry signatureDirectory = headers.CorHeader.StrongNameSignatureDirectory;
        if (publicKey.Length < 32 || publicKey[20] != 'R' || publicKey[21] != 'S' || publicKey[22] != 'A' || publicKey[23] != '1' ||
            signatureDirectory.Size == 0 || !headers.TryGetDirectoryOffset(signatureDirectory, out int signatureStart))
          return false;

        HashAlgorithmName hashAlgorithm;
        switch (BitConverter.ToUInt32(publicKey, 4))
        {
          case 0x8004: hashAlgorithm = HashAlgorithmName.SHA1; break;
          case 0x800C: hashAlgorithm = HashAlgorithmName.SHA256; break;
          case 0x800D: hashAlgorithm = HashAlgorithmName.SHA384; break;
          case 0x800E: hashAlgorithm = HashAlgorithmName.SHA512; break;
          default: return false;
        }

        int bitLength = BitConverter.ToInt32(publicKey, 24);
        var keyParameters = new RSAParameters
        {
          Exponent = publicKey.Skip(28).Take(4).Reverse().SkipWhile(b => b == 0).ToArray(),
          Modulus = publicKey.Skip(32).Take(bitLength / 8).Reverse().ToArray(),
        };
        byte[] signature = image.Skip(signatureStart).Take(signatureDirectory.Size).Reverse().ToArray();
        int signatureEnd = signatureStart + signatureDirectory.Size;

        // The checksum and the certificate table entry are left out of the hash as zeros.
        int optionalHeaderStart = headers.PEHeaderStartOffset;
        Array.Clear(image, optionalHeaderStart + 64, 4);
        Array.Clear(image, optionalHeaderStart + (headers.PEHeader.Magic == PEMagic.PE32Plus ? 144 : 128), 8);
        int sectionTableEnd = optionalHeaderStart + headers.CoffHeader.SizeOfOptionalHeader + headers.SectionHeaders.Length * 40;

        byte[] hash;
        using (IncrementalHash hasher = IncrementalHash.CreateHash(hashAlgorithm))
        {
          hasher.AppendData(image, 0, sectionTableEnd);
          foreach (SectionHeader section in headers.SectionHeaders)
          {
            int start = section.PointerToRawData;
            int end = start + section.SizeOfRawData;
            if (signatureStart >= start && signatureEnd <= end)
            {
              hasher.AppendData(image, start, signatureStart - start);
              hasher.AppendData(image, signatureEnd, end - signatureEnd);
            }
            else
            {
              hasher.AppendData(image, start, end - start);
            }
          }
          hash = hasher.GetHashAndReset();
        }

        using (RSA rsa = RSA.Create())
        {
          rsa.ImportParameters(keyParameters);
          return rsa.VerifyHash(hash, signature, hashAlgorithm, RSASignaturePadding.Pkcs1);
        }
      }
    }
  }
}
