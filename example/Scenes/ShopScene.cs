// Scene 2, the one the menu's shop shortcuts load: the player, its camera and the shops' positions (StoresFromMenu).
using UnityEngine;

namespace Example
{
    public static class ShopScene
    {
        public static void Build()
        {
            var player = B.Obj("Player", (Transform)null, true, "Player");
            player.AddComponent<CapsuleCollider>();
            var cam = B.Obj("PlayerCamera", (Transform)null, true, "MainCamera");
            cam.AddComponent<Camera>();
            var sfm = B.Add<StoresFromMenu>("StoresFromMenu");
            sfm._toni = player;
            sfm._cameraJani = cam.AddComponent<v3rdPersonCamera>();
            var shops = B.Obj("Shops");
            sfm._tr_GunShop = B.At("GunShopSpot", shops, 120f, 0f, 40f);
            sfm._tr_ClothShop = B.At("ClothShopSpot", shops, -80f, 0f, 15f);
            MainMenuScene.SystemControllers();
            B.FinishScene();
        }
    }
}
