// Stand-ins for the UI toolkit's Localization (texts from Resources/Localization.csv: KEY,Korean,English) and UILocalize.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Localization
{
    static string[] languages;
    static Dictionary<string, string[]> texts;
    static int column = 1;

    // The current column's name; setting it switches the column and refreshes every enabled UILocalize.
    public static string language
    {
        get
        {
            Load();
            return column < languages.Length ? languages[column] : null;
        }
        set
        {
            Load();
            int i = System.Array.IndexOf(languages, value);
            if (i < 1) return;
            column = i;
            foreach (UILocalize loc in UILocalize.live.ToArray()) loc.Apply();
        }
    }

    public static string Get(string key)
    {
        return Get(key, false);
    }

    // The text of key in the current language, or the key itself where there is none (warned about if asked).
    public static string Get(string key, bool warnIfMissing)
    {
        Load();
        string[] row;
        if (key != null && texts.TryGetValue(key, out row) && column < row.Length) return row[column];
        if (warnIfMissing) Debug.LogWarning("Localization key not found: " + key);
        return key;
    }

    static void Load()
    {
        if (texts != null) return;
        texts = new Dictionary<string, string[]>();
        List<string[]> rows = Parse(Resources.Load<TextAsset>("Localization").text ?? "");
        languages = rows.Count > 0 ? rows[0] : new string[] { "KEY" };
        for (int i = 1; i < rows.Count; i++) texts[rows[i][0]] = rows[i];
    }

    // CSV: fields split by commas; a quoted field may hold commas, line breaks and "" for a quote.
    static List<string[]> Parse(string csv)
    {
        List<string[]> rows = new List<string[]>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < csv.Length; i++)
        {
            char c = csv[i];
            if (quoted)
            {
                if (c != '"') field.Append(c);
                else if (i + 1 < csv.Length && csv[i + 1] == '"') field.Append(csv[++i]);
                else quoted = false;
            }
            else if (c == '"') quoted = true;
            else if (c == ',')
            {
                row.Add(field.ToString());
                field.Clear();
            }
            else if (c == '\n' || c == '\r')
            {
                if (c == '\r' && i + 1 < csv.Length && csv[i + 1] == '\n') i++;
                EndRow(rows, row, field);
                row = new List<string>();
            }
            else field.Append(c);
        }
        EndRow(rows, row, field);
        return rows;
    }

    static void EndRow(List<string[]> rows, List<string> row, StringBuilder field)
    {
        row.Add(field.ToString());
        field.Clear();
        if (row.Count > 1 || row[0].Length > 0) rows.Add(row.ToArray());
    }
}

// Keeps the UILabel on its object showing key's text in the current language.
public class UILocalize : MonoBehaviour
{
    internal static readonly List<UILocalize> live = new List<UILocalize>();
    string mKey;

    public string key
    {
        get { return mKey; }
        set
        {
            mKey = value;
            if (enabled && gameObject.activeInHierarchy) Apply();
        }
    }

    internal void Apply()
    {
        if (!string.IsNullOrEmpty(mKey)) GetComponent<UILabel>().text = Localization.Get(mKey);
    }

    void OnEnable()
    {
        live.Add(this);
        Apply();
    }

    void Start()
    {
        Apply();
    }

    void OnDisable()
    {
        live.Remove(this);
    }
}
