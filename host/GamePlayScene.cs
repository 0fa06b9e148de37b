// The "gamePlay" scene, built in code from the project's classes as the Unity scene holds them.
// Split by area (partial class), each area in its own file: Core (camera, field, hero, pools,
// score), Menu (UI manager, panels, back key, character panel and members), Features (skills,
// artifacts, achievements, ranking, post, return, shop, config, tutorial, ...).
using System.Collections.Generic;
using UnityEngine;

namespace Host
{
    public partial class GamePlayScene
    {
        /// <summary>Roots of the scene: world objects, the UI canvas, managers, and prefabs (assets).</summary>
        Transform world, canvas, managers;
        readonly List<GameObject> prefabs = new List<GameObject>();
        /// <summary>Popups (made inactive): they block taps on the field and the back key closes them.</summary>
        readonly List<GameObject> popups = new List<GameObject>();

        public static void Build() { new GamePlayScene().BuildAll(); }

        void BuildAll()
        {
            world = Kit.Obj("World").transform;
            canvas = Kit.Obj("Canvas").transform;
            canvas.gameObject.Add<Canvas>();
            managers = Kit.Obj("Managers").transform;
            Core();
            Menu();
            Character();
            Features();
            Wire();
            foreach (var root in new[] { world, canvas, managers }) Kit.FillAll(root.gameObject);
            foreach (var p in prefabs) Kit.FillAll(p);
            // The rows of the character panel hold texts of the same names: show them as "Row.text".
            foreach (var row in canvas.GetComponentsInChildren<MemberItem>(true))
                foreach (var t in row.GetComponentsInChildren<UnityEngine.UI.Graphic>(true))
                    if (t is UnityEngine.UI.Text || t is TMPro.TMP_Text) t.gameObject.name = row.name + "." + t.gameObject.name;
            if (System.Environment.GetEnvironmentVariable("HOST_UNSET") == "1")
                System.Console.Error.WriteLine("unset: " + string.Join(", ", Kit.unset));
        }

        /// <summary>A prefab (asset) made by the builder: no lifecycle until instantiated.</summary>
        GameObject Prefab(string name)
        {
            var go = Engine.Prefab(Kit.Obj(name));
            prefabs.Add(go);
            return go;
        }
        GameObject Popup(string name, Transform parent = null)
        {
            var go = Kit.Obj(name, parent ?? canvas, false);
            popups.Add(go);
            return go;
        }
    }
}
