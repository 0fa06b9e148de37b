// The host's command interpreter (Program and the tests share it): boots the game as a fresh start
// of the player and runs one typed command at a time, returning what it prints.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Host
{
    public class Game
    {
        public const float Step = 1f / 30f;
        public bool Quit { get; private set; }

        /// <summary>A fresh start: engine and statics cleared, prefs read again from their file,
        /// the scenes registered with the script execution order, "loading" loaded.</summary>
        public void Boot()
        {
            Engine.Reset();
            ResetStatics();
            PlayerPrefs.Reload();
            Engine.AddScene("loading", LoadingSceneBuilder.Build);
            Engine.AddScene("gamePlay", GamePlayScene.Build);
            // GameManager.Start reads what these set up in their own Start (static instances, the
            // hero's skill manager), so they start first, and GameManager last.
            foreach (var t in new[] { typeof(EventManager), typeof(ScoreManager), typeof(CreateBox), typeof(HeroScripts),
                                      typeof(SkillHeroManager), typeof(SharonControl), typeof(PoolCoin), typeof(PoolEffectTap),
                                      typeof(SoundScripts), typeof(BgMusic), typeof(UIManager), typeof(GameState) })
                Engine.SetExecutionOrder(t, -10);
            Engine.SetExecutionOrder(typeof(TutorialScripts), 5);
            Engine.SetExecutionOrder(typeof(GameManager), 10);
            Engine.LoadScene("loading");
        }

        /// <summary>A new process starts with the scripts' statics unset: instances, events (the
        /// scripts' and Tapjoy's), and the "already created" flags of the sound objects kept across scenes.</summary>
        static void ResetStatics()
        {
            foreach (var t in typeof(GameManager).Assembly.GetTypes().Where(t => (t.Namespace == null || t.Namespace == "TapjoyUnity") && !t.IsGenericTypeDefinition))
                foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsLiteral || f.IsInitOnly) continue;
                    if (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || (f.FieldType == typeof(bool) && f.Name == "IsCreate"))
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                }
        }

        public void Frames(float seconds)
        {
            for (float t = 0; t < seconds - 1e-4f; t += Step) Engine.Step(Step);
        }

        /// <summary>Runs one command line; returns what it prints ("" for most commands).</summary>
        public string Run(string line)
        {
            string output = Command(line);
            if (Engine.quitRequested && !Quit) Run("quit");  // Application.Quit (the back key on the main screen)
            return output;
        }

        string Command(string line)
        {
            string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0 || w[0].StartsWith("#")) return "";
            switch (w[0])
            {
                case "tap":
                    Input.Tap(F(w[1]), F(w[2]));
                    Engine.Step(Step);
                    return "";
                case "press": return Press(w[1], w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
                case "type":
                    var field = Find(w[1])?.GetComponent<InputField>();
                    if (field == null) return "no input field " + w[1] + "\n";
                    field.text = string.Join(" ", w.Skip(2));
                    Engine.Step(Step);
                    return "";
                case "back":
                    Input.Key(KeyCode.Escape);
                    Engine.Step(Step);
                    return "";
                case "pause":
                case "resume":
                    Engine.Pause(w[0] == "pause");
                    Engine.Step(Step);
                    return "";
                case "wait":
                    Frames(F(w[1]));
                    return "";
                case "show": return Show();
                case "quit":
                    Engine.Quit();
                    Quit = true;
                    return "";
                default: return "unknown command: " + w[0] + "\n";
            }
        }

        static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
        static GameObject Find(string name) { return GameObject.Find(name); }

        /// <summary>A button press: the public method on a component of the named active object, as
        /// Button.onClick calls it; then one frame runs.</summary>
        string Press(string obj, string method, string arg)
        {
            var go = Find(obj);
            if (go == null) return "no active object " + obj + "\n";
            int n = arg == null ? 0 : 1;
            foreach (var c in go.GetComponents<MonoBehaviour>())
            {
                var m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == n);
                if (m == null) continue;
                object[] args = n == 0 ? null : new[] { Arg(arg, m.GetParameters()[0].ParameterType) };
                Engine.RunStarts();  // as the engine does before a frame's input reaches a button
                try { m.Invoke(c, args); }
                catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
                Engine.Step(Step);
                return "";
            }
            return "no method " + method + " on " + obj + "\n";
        }
        static object Arg(string s, Type t)
        {
            if (t.IsEnum) return Enum.Parse(t, s, true);
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        /// <summary>The screen: every active text (Text, TextMeshProUGUI, and the digit images of
        /// ImageTextScripts) with its object's name.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var c in UnityEngine.Object.FindObjectsOfType<Component>())
            {
                string text = c is Text t ? t.text : c is TMP_Text tm ? tm.text : c is ImageTextScripts d ? Digits(d) : null;
                if (!string.IsNullOrEmpty(text)) sb.Append(c.gameObject.name).Append(": ").Append(text).Append('\n');
            }
            return sb.ToString();
        }
        static string Digits(ImageTextScripts d)
        {
            return string.Concat(d.lst.Where(i => i != null && i.gameObject.activeInHierarchy && i.sprite != null)
                .Select(i => d.lstSprite.IndexOf(i.sprite)).Where(k => k >= 0));
        }
    }
}
