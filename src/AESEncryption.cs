/*
 * Encrypts and decrypts strings with AES-256 in CBC mode with PKCS7 padding, using the fixed key
 * and iv fields. AES_Encryption turns ASCII text into Base64 ciphertext, and AES_Decryption
 * reverses it with the same settings. Text comes back unchanged only if it is pure ASCII.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class AESEncryption : MonoBehaviour
{

    private string key = "YOUR_32_CHARACTER_AES_KEY_HERE__";
    private string iv = "1234567887654321";

    public void Szyfruj() 
    {
        Debug.Log("aaaaa");
    }

    public string AES_Encryption(string inputData)
    {
        AesCryptoServiceProvider AEScrypto = new AesCryptoServiceProvider();

        AEScrypto.BlockSize = 128;
        AEScrypto.KeySize = 256;

        // The key and IV are the ASCII bytes of the fields. AES accepts only 16, 24 or 32 byte
        // keys and a 16 byte IV, and setting any other length throws.
        AEScrypto.Key = ASCIIEncoding.ASCII.GetBytes(key);
        AEScrypto.IV = ASCIIEncoding.ASCII.GetBytes(iv);

        AEScrypto.Mode = CipherMode.CBC;
        AEScrypto.Padding = PaddingMode.PKCS7;

        var data = Encoding.ASCII.GetBytes(inputData);

        return Convert.ToBase64String(
            AEScrypto.CreateEncryptor(AEScrypto.Key, AEScrypto.IV)
                .TransformFinalBlock(data, 0, data.Length)
        );
    }
    public string AES_Decryption(string inputData)
    {
        AesCryptoServiceProvider AEScrypto = new AesCryptoServiceProvider();

        AEScrypto.BlockSize = 128;
        AEScrypto.KeySize = 256;

        AEScrypto.Key = ASCIIEncoding.ASCII.GetBytes(key);
        AEScrypto.IV = ASCIIEncoding.ASCII.GetBytes(iv);

        AEScrypto.Mode = CipherMode.CBC;
        AEScrypto.Padding = PaddingMode.PKCS7;

        // Invalid Base64 throws FormatException. A wrong key or damaged data usually fails the
        // PKCS7 padding check with a CryptographicException.
        var encrypteData = System.Convert.FromBase64String(inputData);
        var decryptedData = AEScrypto.CreateDecryptor()
            .TransformFinalBlock(encrypteData, 0, encrypteData.Length);

        return Encoding.ASCII.GetString(decryptedData);
    }
}
