// Stand-in for the JSONObject parser (the Unity Asset Store "JSONObject" class): parsing is done by
// System.Text.Json. list holds an array's elements, or an object's values in order; n is a number's
// value, str a string's; ToString gives the JSON text back (numbers as written, e.g. 200 or 1.15).
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

public class JSONObject {
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list = new List<JSONObject>();
    public float n;
    public string str;
    private bool b;
    private string numberText;
    private List<string> keys;

    // Text that isn't JSON gives a NULL object with an empty list.
    public JSONObject(string text) {
        if (string.IsNullOrEmpty(text)) {
            return;
        }
        try {
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument doc = JsonDocument.Parse(text.TrimStart('\uFEFF'), options)) {
                Read(doc.RootElement);
            }
        } catch (JsonException) {
            type = Type.NULL;
            list.Clear();
            keys = null;
        }
    }

    private JSONObject(JsonElement e) {
        Read(e);
    }

    public JSONObject this[int index] {
        // Here an index past the end throws, whereas the Asset Store JSONObject returns null for
        // it.
        get { return list[index]; }
    }

    private void Read(JsonElement e) {
        switch (e.ValueKind) {
            case JsonValueKind.Array:
                type = Type.ARRAY;
                foreach (JsonElement item in e.EnumerateArray()) {
                    list.Add(new JSONObject(item));
                }
                break;
            case JsonValueKind.Object:
                type = Type.OBJECT;
                keys = new List<string>();
                foreach (JsonProperty p in e.EnumerateObject()) {
                    keys.Add(p.Name);
                    list.Add(new JSONObject(p.Value));
                }
                break;
            case JsonValueKind.String:
                type = Type.STRING;
                str = e.GetString();
                break;
            case JsonValueKind.Number:
                type = Type.NUMBER;
                n = (float)e.GetDouble();
                numberText = e.GetRawText();
                break;
            case JsonValueKind.True:
            case JsonValueKind.False:
                type = Type.BOOL;
                b = e.GetBoolean();
                break;
            default:
                type = Type.NULL;
                break;
        }
    }

    public override string ToString() {
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    private void Write(StringBuilder sb) {
        switch (type) {
            case Type.STRING:
                WriteString(sb, str);
                break;
            case Type.NUMBER:
                sb.Append(numberText);
                break;
            case Type.BOOL:
                sb.Append(b ? "true" : "false");
                break;
            case Type.ARRAY:
                sb.Append('[');
                for (int i = 0; i < list.Count; i++) {
                    if (i > 0) sb.Append(',');
                    list[i].Write(sb);
                }
                sb.Append(']');
                break;
            case Type.OBJECT:
                sb.Append('{');
                for (int i = 0; i < list.Count; i++) {
                    if (i > 0) sb.Append(',');
                    WriteString(sb, keys[i]);
                    sb.Append(':');
                    list[i].Write(sb);
                }
                sb.Append('}');
                break;
            default:
                sb.Append("null");
                break;
        }
    }

    private static void WriteString(StringBuilder sb, string s) {
        sb.Append('"');
        foreach (char c in s) {
            switch (c) {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                default:
                    if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
                    else sb.Append(c);
                    break;
            }
        }
        sb.Append('"');
    }
}
