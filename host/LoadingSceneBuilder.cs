// The "loading" scene: a camera, the logo and the progress text driven by LoadingScene, which loads
// "gamePlay" with Application.LoadLevelAsync.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class LoadingSceneBuilder
    {
        public static void Build()
        {
            var cam = Kit.New<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(0, 0, -10);
            var loading = Kit.New<LoadingScene>("Loading");
            loading.txt = Kit.Label("txtLoading", Kit.Obj("Canvas").transform);
            loading.logo = Kit.New<SpriteRenderer>("logo", loading.transform);
            loading.spriteJp = new Sprite { name = "logo_jp" };
            loading.spriteEn = new Sprite { name = "logo_en" };
            Kit.Fill(loading);
        }
    }
}
