/*
 * Saves and loads the public fields of an object to PlayerPrefs by reflection, keying each one as
 * the prefix, a dot and the field name, e.g. user.Name; only string, int and float fields are
 * handled.
 */
using System;
using System.Reflection;
using UnityEngine;
public class PlayerPrefsExtend
{
    /// <summary>
    /// 实体类保存
    /// </summary>
    /// <param name="o"></param>
    /// <param name="objectName"></param>
    public static void Save(string objectName, object o)
    {
        Type type = o.GetType();
        FieldInfo[] fields = type.GetFields();
        for (int i = 0; i < fields.Length; i++)
        {
            string fieldname = objectName + "." + fields[i].Name;
            // The switch matches the CLR type name, so int fields arrive as Int32 and float fields
            // as Single.
            switch (fields[i].FieldType.Name)
            {
                case "String":
                    // Null or empty strings are not written, leaving any earlier stored value in
                    // place.
                    if (!string.IsNullOrEmpty((string)fields[i].GetValue(o)))
                    {
                        PlayerPrefs.SetString(fieldname, fields[i].GetValue(o).ToString());
                    }
                    break;
                case "Int32":
                case "Int64":
                case "Int":
                case "uInt":
                    // Negative ints are not written either, so a field still at -1000 is never
                    // stored.
                    if (Convert.ToInt32(fields[i].GetValue(o)) >= 0)
                    {
                        PlayerPrefs.SetInt(fieldname, Convert.ToInt32(fields[i].GetValue(o)));
                    }

                    break;

                case "Single":
                case "Float":
                    PlayerPrefs.SetFloat(fieldname, (float)fields[i].GetValue(o));
                    break;


            }

        }
    }

    /// <summary>
    /// 根据属性获取实体类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="objectName"></param>
    /// <returns></returns>
    public static T GetValue<T>(string objectName) where T : new()
    {
        T t = new T();
        Type type = t.GetType();
        FieldInfo[] fields = type.GetFields();
        for (int i = 0; i < fields.Length; i++)
        {
            string fieldname = objectName + "." + fields[i].Name;
            switch (fields[i].FieldType.Name)
            {
                case "String":
                    // A missing string key reads as empty.
                    fields[i].SetValue(t, PlayerPrefs.GetString(fieldname));
                    break;
                case "Int32":
                case "Int64":
                case "Int":
                case "uInt":
                    // A missing key reads as 0 and a stored negative is clamped to 0, so every
                    // loaded int field is at least 0 whatever its initializer.
                    int value = PlayerPrefs.GetInt(fieldname) >= 0 ? PlayerPrefs.GetInt(fieldname) : 0;
                    fields[i].SetValue(t, value);
                    break;

                case "Single":
                case "Float":
                    fields[i].SetValue(t, PlayerPrefs.GetFloat(fieldname));
                    break;
            }
        }
        return t;
    }
}
