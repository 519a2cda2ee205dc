/*
 * Stores a serializable object in PlayerPrefs under a key. Save binary-serializes it,
 * Base64-encodes the bytes, passes that text through Encryption.EncryptString and writes it. Load
 * undoes the same steps in reverse.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class DataController
{
    //保存
    public static bool Save<T>(string prefKey, T serializableObject)
    {
        var ms = new MemoryStream();
        var formatter = new BinaryFormatter();
        formatter.Serialize(ms, serializableObject);
        string listString = System.Convert.ToBase64String(ms.ToArray());
        string encryptedStr = Encryption.EncryptString(listString);
        try
        {
            PlayerPrefs.SetString(prefKey, encryptedStr);
            PlayerPrefs.Save();  //フィルの画面だと保存してくれないので、こっちでも保存する。
        }
        catch (PlayerPrefsException)
        {
            // Only a PlayerPrefsException becomes false; the serialization steps above run outside
            // the try.
            return false;
        }
        return true;
    }

    //読み込み
    public static T Load<T>(string prefKey)
    {
        // A missing key and any failure while decrypting, decoding or deserializing both return
        // default(T), so callers cannot tell an absent save from an unreadable one.
        if (!PlayerPrefs.HasKey(prefKey))
        {
            return default(T);
        }
        T dat = default(T);
        try
        {
            var formatter = new BinaryFormatter();
            string listString = PlayerPrefs.GetString(prefKey);
            string decryptedStr = Encryption.DecryptString(listString);
            var ms = new MemoryStream(System.Convert.FromBase64String(decryptedStr));
            dat = (T)formatter.Deserialize(ms);
        }
        catch
        {
            return default(T);
        }
        return dat;
    }
}
