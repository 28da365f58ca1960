/*
 * Queues outgoing byte payloads until one-use keys arrive. It then appends a CRC32 checksum to
 * each payload, XORs every byte with a key taken from the key list and with the fixed key, and
 * Base64-encodes the result. The encoded data and the key's id go as JSON to the hosting page's
 * sendEncryptedRequest function. AddEncryptionKeys stores new keys and replays the queue through
 * SendEncrypted; each send removes one key from the end of the list.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class EncryptedRequest : MonoBehaviour {
					/// <summary>
					/// Holds the key used by the most recent send; it stays null until a send finds
					/// a key.
					/// </summary>
					byte[] lastUsedKey;
					byte[] SECRET_KEY = System.Convert.FromBase64String ("UExCQ9SAG6gFCDLZBCilSh==");
					private List<byte[]> requestQueue = new List<byte[]> ();
					private List<KeyContainer> publicKeys = new List<KeyContainer> ();




					public int GetNumberOfEncryptionKeys ()
					{
										return publicKeys.Count;
					}

					public void AddEncryptionKeys (List<KeyContainer> newKeys)
					{
										foreach (KeyContainer newKey in newKeys) {
															publicKeys.Add (newKey);
										}

										// Swap in a fresh queue before replaying. When keys run
										// out mid-replay, SendEncrypted re-queues into the new
										// list. If it appended to the list being looped over,
										// Count would keep growing and the loop would never end.
										List<byte[]> backup = requestQueue;
										requestQueue = new List<byte[]> ();

										for (int i = 0; i < backup.Count; i++) {
															SendEncrypted (backup [i]);
										}
					}

					public void SendEncrypted (byte[] data)
					{
										if (publicKeys.Count == 0) {
															requestQueue.Add (data);
															return;
										}

										// Takes the newest key and removes it, so no key encrypts
										// twice. With keys [A, B, C], the first send uses C and
										// the next uses B.
										int publicKeyIndex = publicKeys.Count - 1;
										KeyContainer keyContainer = publicKeys [publicKeyIndex];
										publicKeys.RemoveAt (publicKeyIndex);
										byte[] publicKey = keyContainer.key;

										lastUsedKey = publicKey;


										data = AddCRC32Data (data);
										MemoryStream encryptedStream = new MemoryStream ();

										// Both keys repeat by index modulo their length: with a
										// 4-byte public key, byte 5 is XORed with publicKey[1].
										for (int i = 0; i < data.Length; i++) {
															byte tmp = (byte)(data [i] ^ publicKey [i % publicKey.Length]);

															tmp = (byte)(tmp ^ SECRET_KEY [i % SECRET_KEY.Length]);

															encryptedStream.WriteByte (tmp);
										}
										byte[] encrypted_data = encryptedStream.ToArray ();
										string encoded = System.Convert.ToBase64String (encrypted_data);

										Hashtable ht = new Hashtable ();

										ht ["keyid"] = keyContainer.id;
										ht ["data"] = encoded;
										Application.ExternalCall ("sendEncryptedRequest", ht.toJson ());

					}

					/// <summary>
					/// Copies the input and appends its CRC32 as 4 bytes from BinaryWriter
					/// (little-endian). A 10-byte input gives 14 bytes, and the checksum covers
					/// only the original 10.
					/// </summary>
					public byte[] AddCRC32Data (byte[] data)
					{
										MemoryStream stream = new MemoryStream ();
										stream.Write (data, 0, data.Length);
										stream.Flush ();
										uint crc32 = Crc32.Compute (data);
										BinaryWriter b = new BinaryWriter (stream);
										b.Write (crc32);
										return stream.ToArray ();
					}



					/// <summary>
					/// Sixteen cryptographically random bytes become a 24-character Base64 string
					/// ending in "==".
					/// </summary>
					public static string Generate128BitArray ()
					{
										byte[] cr = new byte[16];
										using (System.Security.Cryptography.RNGCryptoServiceProvider rnd = new System.Security.Cryptography.RNGCryptoServiceProvider ()) {
															rnd.GetBytes (cr);
										}
										string str = System.Convert.ToBase64String (cr);

										return str;
					}

					public byte[] getLastUsedKey ()
					{
										return lastUsedKey;
					}
}
