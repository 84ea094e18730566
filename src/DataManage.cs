/*
 * Loads each data table from its JSON text asset on first request and caches it by row type, so
 * later calls share one instance. A table turns each array element into a row by filling the row
 * type's public fields through reflection, then indexes the rows by id.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// 数据管理类: each table is read once from Resources/Data/&lt;row type&gt;.json.
/// </summary>
public class DataManage : BaseManage<DataManage>
{
    Dictionary<Type, object> tableDic = new Dictionary<Type, object>();

    public DataTable<T> getTable<T>() where T : BaseData, new()
    {
        if (!tableDic.ContainsKey(typeof(T)))
        {
            TextAsset textAsset = Resources.Load<TextAsset>("Data/" + typeof(T).Name);
            // Resources.Load gives null for a missing asset, so a missing file throws here and
            // nothing is cached for that type.
            tableDic.Add(typeof(T), new DataTable<T>(textAsset.text));
        }
        return (DataTable<T>)tableDic[typeof(T)];
    }
}

/// <summary>
/// One table: its rows in file order, each public field filled from the field of the same name.
/// </summary>
public class DataTable<T> where T : BaseData, new()
{
    public List<T> table = new List<T>();

    Dictionary<int, T> dataDic = new Dictionary<int, T>();

    public DataTable(string json)
    {
        foreach (JSONNode node in JSON.Parse(json).AsArray)
        {
            T data = new T();
            foreach (FieldInfo field in typeof(T).GetFields())
            {
                // Only int and float fields are converted. Any other field is handed a string,
                // which SetValue rejects unless the field can hold one.
                if (field.FieldType == typeof(int))
                {
                    field.SetValue(data, node[field.Name].AsInt);
                }
                else if (field.FieldType == typeof(float))
                {
                    field.SetValue(data, node[field.Name].AsFloat);
                }
                else
                {
                    field.SetValue(data, (string)node[field.Name]);
                }
            }
            table.Add(data);
            // A repeated id keeps both rows in table, but only the later one in dataDic.
            dataDic[data.id] = data;
        }
    }

    public T getData(int id)
    {
        T data;
        // An unknown id leaves data at default(T), and that is what is returned.
        dataDic.TryGetValue(id, out data);
        return data;
    }
}
