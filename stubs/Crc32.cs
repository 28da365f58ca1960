// Stand-in for the CRC-32 helper that EncryptedRequest calls, handed on to System.IO.Hashing.
public static class Crc32
{
    public static uint Compute(byte[] data) { return System.IO.Hashing.Crc32.HashToUInt32(data); }
}
