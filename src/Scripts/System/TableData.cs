/*
 * Loads game data tables from a JSON text and answers lookups by table name, row id and field
 * name. Init picks the source by store name: for "apple" it reads a saved file, for other stores
 * it loads a bundled resource. Parse turns the "tabledata" object into the static Dic, where each
 * table maps row ids to lists of values and has a "keys" entry that maps field names to column
 * indexes. The static select methods read from Dic and return null or 0 when anything is missing.
 * Save writes the JSON to file only for "apple", and once Dic is filled it drops the JSON string.
 */
using UnityEngine;
using System;
using System.Net.Json;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

public class TableData
{
    public static readonly string TABLE_STRING_NAME = "efagq22we1112v312312";
    public static readonly string TABLE_FILE_DIC_NAME = "aefea2sdfae1gwfw3312";

    /// <summary>
    /// Counts every row added by Parse, the "keys" entry of each table included.
    /// </summary>
    public int RowCount;
    public bool IsCompleteParse;

    private string mJsonString;
    /// <summary>
    /// Static, so all TableData instances share the parsed tables, and the static select methods
    /// read them without an instance.
    /// </summary>
    public static Dictionary<string, object> Dic;

    private static TableData sShared;
    /// <summary>
    /// Created on first access and reused afterwards.
    /// </summary>
    public static TableData Shared
    {
        get
        {
            if (sShared == null) sShared = new TableData();
            return sShared;
        }
    }

    /// <summary>
    /// Loads a Resources text asset and returns its lines joined with "\n" and no trailing newline:
    /// text "a\r\nb\n" gives "a\nb". A missing asset returns null.
    /// </summary>
    private string LoadTextFile(string fileName)
    {
        StringBuilder sb = Util.CleanSB();

        TextAsset asset = (TextAsset)Resources.Load(fileName);

        if (asset == null)
        {
            return null;
        }

        StringReader reader = new StringReader(asset.text);

        if (reader == null)
        {
            return null;
        }

        string line = reader.ReadLine();

        while (line != null)
        {
            sb.Append(line);

            line = reader.ReadLine();
            if (line != null)
            {
                sb.Append("\n");
            }
        }
        reader.Close();

        return sb.ToString();
    }


    public void Init()
    {
        // The "apple" path parses the saved file directly, and Parse treats an empty or null read
        // as nothing to load.
        if (Dic == null && PageCrystal.STORE_NAME == "apple")
        {
            mJsonString = Util.ReadFile(TABLE_STRING_NAME);
            Parse();
        }

        // Other stores parse the bundled resource only when no JSON is held yet, then call Save,
        // which drops the string once Dic is filled.
        if (Dic == null && PageCrystal.STORE_NAME != "apple" && mJsonString == null)
        {
            mJsonString = LoadTextFile(TABLE_STRING_NAME);

            if (!string.IsNullOrEmpty(mJsonString))
            {
                Parse();
                Save();
            }
        }
    }

    public bool IsExistData()
    {
        // Counts as present if either parsed tables or unparsed JSON exist.
        if (Dic == null && string.IsNullOrEmpty(mJsonString)) return false;
        return true;
    }

    /// <summary>
    /// Clears both in-memory forms and deletes both saved files.
    /// </summary>
    public void RemoveAll()
    {
        Dic = null;
        mJsonString = null;
        RowCount = 0;
        Util.DeleteFile(TABLE_STRING_NAME);
        Util.DeleteFile(TABLE_FILE_DIC_NAME);
    }

    public string Ver
    {
        get
        {
            // Reads field "value" of row "3801" in table "pr", and falls back to the bundled table
            // version when the table, the row or the value is missing.
            string ver = TableData.select("pr", "3801", "value");
            if (string.IsNullOrEmpty(ver)) ver = StatusData.BUNDLE_TABLE_VER;
            return ver;
        }
    }

    public string JsonString
    {
        get
        {
            return mJsonString;
        }
        set
        {
            mJsonString = value;
            // The new JSON is written to file only when StatusData.IS_LOGING is set; it is not
            // parsed here.
            if (StatusData.IS_LOGING) Util.WriteFile(TABLE_STRING_NAME, mJsonString);
        }
    }

    public void Parse()
    {
        // Empty input counts as a finished parse and leaves Dic and RowCount as they were.
        if (string.IsNullOrEmpty(mJsonString))
        {
            IsCompleteParse = true;
            return;
        }

        JsonTextParser jsonParser = new JsonTextParser();
        JsonObjectCollection collection = (JsonObjectCollection)jsonParser.Parse(mJsonString);

        IEnumerator coreIter = collection.GetEnumerator();

        IsCompleteParse = false;
        RowCount = 0;

        while (coreIter.MoveNext())
        {
            JsonObject coreCollection = (JsonObject)coreIter.Current;

            // Only the first top-level member named "tabledata" is read, and the loop stops after
            // it.
            if (coreCollection.Name.Equals("tabledata"))
            {
                foreach (JsonObject tableObject in (List<JsonObject>)coreCollection.GetValue())
                {
                    string tableName = tableObject.Name;
                    Dictionary<string, object> dic = new Dictionary<string, object>();

                    foreach (JsonObject rowObject in (List<JsonObject>)tableObject.GetValue())
                    {
                        string rowName = rowObject.Name;

                        object obj = null;

                        // The "keys" entry of a table maps each field name to its column index as
                        // a string; every other entry is a row whose id is its name.
                        if (rowName.Equals("keys"))
                        {
                            Dictionary<string, string> keyDic = new Dictionary<string, string>();

                            foreach (JsonObject keyObject in (List<JsonObject>)rowObject.GetValue())
                            {
                                keyDic.Add(keyObject.Name, keyObject.GetValue().ToString());
                            }
                            obj = keyDic;
                        }
                        else
                        {
                            obj = Util.JsonObjToList(rowObject);
                        }

                        // Dictionary.Add throws if a table has two entries with the same name.
                        dic.Add(rowName, obj);
                        RowCount++;
                    }

                    if (Dic == null)
                    {
                        Dic = new Dictionary<string, object>();
                    }

                    // Dic is created only when at least one table exists, so input whose
                    // "tabledata" holds no tables leaves it null.
                    Util.DicAdd(Dic, tableName, dic);
                }
                break;
            }
        }

        IsCompleteParse = true;
    }

    public void Save()
    {
        if (Dic != null)
        {
            // Only "apple" writes the JSON to file, and only when that file does not exist yet; in
            // every case mJsonString ends up null.
            if (PageCrystal.STORE_NAME == "apple")
            {
                if (File.Exists(Util.WritableDataPath(TABLE_STRING_NAME)))
                {
                    mJsonString = null;
                    return;
                }

                if (!string.IsNullOrEmpty(mJsonString))
                {
                    Util.WriteFile(TABLE_STRING_NAME, mJsonString);
                }
            }
            else
            {
                if (File.Exists(Util.WritableDataPath(TABLE_FILE_DIC_NAME)))
                {
                    mJsonString = null;
                    return;
                }
            }

            mJsonString = null;
        }
    }

    public static int select_int(string table_name, int id, string field_name)
    {
        return select_int(table_name, id.ToString(), field_name);
    }

    /// <summary>
    /// A missing or empty value returns 0, while a value that is not an integer makes int.Parse
    /// throw.
    /// </summary>
    public static int select_int(string table_name, string id, string field_name)
    {
        string val = select(table_name, id, field_name);
        if (string.IsNullOrEmpty(val)) return 0;
        else return int.Parse(val);
    }

    public static long select_long(string table_name, int id, string field_name)
    {
        return select_long(table_name, id.ToString(), field_name);
    }

    public static long select_long(string table_name, string id, string field_name)
    {
        string val = select(table_name, id, field_name);
        if (string.IsNullOrEmpty(val)) return 0;
        else return long.Parse(val);
    }

    public static float select_float(string table_name, int id, string field_name)
    {
        return select_float(table_name, id.ToString(), field_name);
    }

    public static float select_float(string table_name, string id, string field_name)
    {
        string val = select(table_name, id, field_name);
        // The invariant culture makes "1.5" parse the same way on every device locale.
        if (string.IsNullOrEmpty(val)) return 0;
        else return float.Parse(val, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string select(string table_name, int id, string field_name)
    {
        return select(table_name, id.ToString(), field_name);
    }

    /// <summary>
    /// Apart from three remapped cases, returns select_ex(table_name, id, field_name). Those cases
    /// first read a level from the row and then look up the wanted field on an earlier row whose id
    /// is lower by that level minus one.
    /// </summary>
    public static string select(string table_name, string id, string field_name)
    {
        bool bIsSelectEffect = false;
        bool bIsSelectGrap = false;
        bool bIsLevelStr = false;

        // For "item", both "filename" and "desc0" first read "name" to get a level; "subhero"
        // "filename" reads "level" instead.
        if (table_name.Equals("item") && field_name.Equals("filename"))
        {
            bIsSelectGrap = true;
            bIsLevelStr = true;
            field_name = "name";
        }
        else if (table_name.Equals("item") && field_name.Equals("desc0"))
        {
            bIsSelectEffect = true;
            bIsLevelStr = true;
            field_name = "name";
        }
        else if (table_name.Equals("subhero") && field_name.Equals("filename"))
        {
            bIsSelectGrap = true;
            field_name = "level";
        }

        if (table_name.Equals("item") && bIsSelectEffect && id.Length == 7)
        {
            // Keeps only the first character of a 7-character id: id "3012345" gives 3, and ids
            // starting with 3 or 4 have no description.
            string effect_id = id.Remove(1, 6);
            int nEffectID = int.Parse(effect_id);

            if (nEffectID == 3 || nEffectID == 4) return null;
        }

        if (!bIsSelectEffect && !bIsSelectGrap) return select_ex(table_name, id, field_name);

        string val = null;
        string sStar = null;
        int nRemoveCnt = 0;

        val = select_ex(table_name, id, field_name);
        if (val == null) return null;

        if (bIsLevelStr)
        {
            // A name starting with '+' gives its level as the character right after it: "+5 Sword"
            // loses the '+' to become "5 Sword", and Remove(1, 6) keeps "5".
            if (val[0].Equals('+'))
            {
                sStar = val.Remove(0, 1);
                nRemoveCnt = sStar.Length;
                sStar = sStar.Remove(1, nRemoveCnt - 1);
            }
        }
        else
        {
            // For "subhero" the level itself shifts the id: id "2003" with level "3" gives 2003 -
            // 2 = "2001".
            id = (int.Parse(id) - (int.Parse(val) - 1)).ToString();
        }

        if (sStar != null)
        {
            // Item ids shift the same way: id "1005" with level "5" gives "1001"; a name without a
            // leading '+' leaves the id unchanged.
            int a_nLevelstr = (int.Parse(id) - (int.Parse(sStar) - 1));
            id = a_nLevelstr.ToString();
        }

        // The wanted field is read from the shifted row, not from the row whose id was passed in.
        if (bIsSelectGrap) return select_ex(table_name, id, "filename");

        return select_ex(table_name, id, "desc0");
    }

    /// <summary>
    /// Returns null, with a log line for each error, when Dic is null, any argument is empty, or
    /// the table, its "keys" entry, the field, the row or the column is missing.
    /// </summary>
    public static string select_ex(string table_name, string id, string field_name)
    {
        if (Dic != null)
        {
            if (string.IsNullOrEmpty(table_name) || string.IsNullOrEmpty(id) || string.IsNullOrEmpty(field_name))
            {
                return null;
            }

            object table = null;
            Dic.TryGetValue(table_name, out table);

            if (table == null)
            {
                Util.Log(" (Error) [ TableData.select ] : (no TABLE) :", table_name);
                return null;
            }

            object keys = null;
            ((Dictionary<string, object>)table).TryGetValue("keys", out keys);

            if (keys == null)
            {
                Util.Log(" (Error) [ TableData.select ] : No Keys Dictionary");
                return null;
            }

            string keyIndex = null;
            ((Dictionary<string, string>)keys).TryGetValue(field_name, out keyIndex);

            if (string.IsNullOrEmpty(keyIndex))
            {
                Util.Log(" (Error) [ TableData.select ] : (no FIELD) : ", field_name);
                return null;
            }

            // The column index comes from the table's "keys" entry, so a field name gives the same
            // position in every row of that table.
            int iKeyIndex = int.Parse(keyIndex);

            object row = null;
            ((Dictionary<string, object>)table).TryGetValue(id, out row);

            if (row == null)
            {
                Util.Log(" (Error) [ TableData.select ] : (no ID) : '", table_name, "' [ ", id, " ]  [ '", field_name, "' ] ");
                return null;
            }

            // A row shorter than the field's column index returns null instead of throwing.
            if (((List<string>)row).Count <= iKeyIndex)
            {
                Util.Log(" (Error) [ TableData.select ] : (no Index) : '", iKeyIndex.ToString());
                return null;
            }

            string val = ((List<string>)row)[iKeyIndex];

            if (StatusData.IS_LOGING)
            {
                Util.Log("  [ TableData.select ] : '", table_name, "' [ ", id, " ]  [ '", field_name, "' ] = ", val);
            }

            return val;
        }
        return null;
    }
}
