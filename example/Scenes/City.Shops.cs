// Scene 1, J5: the gun shop (doors in and out, shop zone, shop camera, gun racks) and the apparel shop (zone, shop
// camera, cloth items with prices and the Buy button, the model wearing the saved outfit).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static partial class CityScene
    {
        public static ShopManager GunShop, ClothShop;
        public static WantedPlaceSpawner GunShopDoor, GunShopExit;
        public static MoreWeapons GunRacks;
        public static vHealthItem RifleStand, BladesStand;
        public static ClothManager Clothes;
        public static ClothsForCarsToni ToniModel;
        public static GameObject Pedestrians, Traffic;
        static Text shopMoney;
        static GameObject gunBuy, gunBuyButton;
        static Text gunBuyText;
        static Image gunItemImage, gunWeaponName;

        /// <summary>
        /// The order of steps is fixed. Door reads Pedestrians and Traffic, and Shop reads
        /// shopMoney. ShopGun reads GunShop, GunRacks and the gun buy statics, and ClothItem reads
        /// Clothes. Each of these must be assigned before the helper that uses it is first called.
        /// </summary>
        static partial void BuildShops()
        {
            // Door copies these two objects into each door when it is called, so they are created
            // before either door.
            Pedestrians = B.Obj("Pedestrians", World);
            Traffic = B.Obj("Traffic", World);
            var shops = B.Obj("Shops", World);
            // One money line for both shops: cash spent anywhere refreshes it through GM._shopmanager.
            shopMoney = B.Txt("ShopMoney", Canvas, "", false);

            // The gun shop's street door and the way back out.
            var inside = B.At("GunShopInside", shops, -140, 0, -15);
            var outside = B.At("GunShopOutside", shops, -100, 0, -10);
            // The street door stands 2 units from the outside spot: (-102, 0, -10) against (-100,
            // 0, -10). The exit stands 2 units from the inside spot: (-142, 0, -15) against (-140,
            // 0, -15).
            GunShopDoor = Door("GunShopDoor", shops, WantedPlaceSpawner.DoorType.In, WantedPlaceSpawner.ShopType.GunShop, new Vector3(-102, 0, -10));
            GunShopDoor._tr_GunShop = inside;
            GunShopDoor._b_StoptPeds = GunShopDoor._b_StopTrafic = true;
            GunShopExit = Door("GunShopExit", shops, WantedPlaceSpawner.DoorType.Out, WantedPlaceSpawner.ShopType.GunShop, new Vector3(-142, 0, -15));
            GunShopExit._go_exitposForThisDoor = outside;
            GunShopExit._b_OnPedsOnExit = GunShopExit._b_OnTraficOnExit = true;

            // Shop wires shopMoney into the new shop, so it must already exist here.
            GunShop = Shop("GunShop", shops, ShopManager.ShopType.Weapon, new Vector3(-145, 0, -20), out var gunUI);
            GM._shopmanager = GunShop;
            // The lookup finds the zoom because Shop adds CameraMoveShop to the same object that
            // holds the shop's Camera.
            var zoom = GunShop.ShopCamera.GetComponent<CameraMoveShop>();
            zoom.ZoomValue = 30f; zoom.lerpZoomSpeed = 2f;
            UI.ShopPanel = gunUI;
            GunRacks = B.Add<MoreWeapons>("GunRacks", GunShop.ShopItems);
            // The index order matters. ShopGun below puts the rifle on index 1 and the blades on
            // index 2, and the pistol rack gets no buy point.
            GunRacks.weaponsGroup = new[] { B.Obj("PistolRack", GunRacks.gameObject), B.Obj("RifleRack", GunRacks.gameObject), B.Obj("GrenadeRack", GunRacks.gameObject) };
            foreach (var rack in GunRacks.weaponsGroup) B.Txt(rack.name + "Label", rack, rack.name);
            GunRacks.shopCamera = GunShop.ShopCamera.gameObject;
            GunShop.MoreGameObject = GunRacks.gameObject;
            // The back button is given no click handler here. Each gun buy point gets its object,
            // so it must be set before ShopGun runs.
            B.Btn("NextRack", gunUI, GunRacks.OnClickChange);
            GunShop.backButton = B.Btn("BackToWeapons", Canvas, null, false);

            // The guns on the racks are buy points (weapons 4 and 5 of the player's list): tapping one turns
            // the shop camera to it; buying one marks the weapon owned for the next start. Their buy line is the
            // shop's own, on its main panel, so closing or leaving the shop hides it.
            gunBuy = B.Obj("GunBuyUI", GunShop.ShopMainPanel);
            // One Buy button, text and pair of images are shared by every gun buy point, and
            // ShopGun reads them from these statics.
            gunBuyButton = B.Btn("Buy", gunBuy, GM.UseItem, false).gameObject;
            gunBuyText = B.Txt("BuyText", gunBuy);
            gunItemImage = B.Img("ItemImage", gunBuy, false); gunWeaponName = B.Img("WeaponName", gunBuy, false);
            // The rifle is weapon 4 at 800 on the rifle rack; the blades are weapon 5 at 100 on
            // the grenade rack.
            RifleStand = ShopGun("RifleStand", GunRacks.weaponsGroup[1], vHealthItem.ItemType.RangedWeapon, 4, 800, gunUI);
            BladesStand = ShopGun("BladesStand", GunRacks.weaponsGroup[2], vHealthItem.ItemType.ThrowWeapon, 5, 100, gunUI);

            // The apparel shop: five of each item, ID 0 is what the player wears at first.
            ClothShop = Shop("ClothShop", shops, ShopManager.ShopType.Apparel, new Vector3(40, 0, -50), out var clothUI);
            UI.clothPanel = clothUI;
            Clothes = B.Add<ClothManager>("ClothManager", ClothShop.ShopItems);
            // With gm set, BuyCurrentItem charges through the game's inventory instead of the
            // saved cash.
            Clothes.gm = GM;
            Clothes._go_NotEnoughCash = B.Obj("NotEnoughCashPanel", clothUI, false);
            // BuyCurrentItem only ever opens this panel, so the Ok button is the one path that
            // closes it again.
            B.Btn("NotEnoughCashOk", Clothes._go_NotEnoughCash, () => Clothes._go_NotEnoughCash.SetActive(false));
            // The model is switched on only after its four outfit slots are filled.
            var model = B.Obj("ToniModel", ClothShop.ShopItems, false);
            ToniModel = model.AddComponent<ClothsForCarsToni>();
            // Each slot has parts 0 to 4, so the item IDs given to ClothItem below must stay under
            // 5.
            ToniModel.AvailableHeads = Outfit("Head", model);
            ToniModel.AvailableShirts = Outfit("Shirt", model);
            ToniModel.AvailableTrousers = Outfit("Trouser", model);
            ToniModel.AvailableShoes = Outfit("Shoes", model);
            model.SetActive(true);
            // The player (Toni) wears the saved outfit too: put on as the city starts and again each time he
            // leaves a car (the player object is switched off while driving).
            var toni = Player.AddComponent<ClothsForCarsToni>();
            // The "Player" prefix keeps these children's names (PlayerHead0, for example) apart
            // from the shop model's (WornHead0).
            toni.AvailableHeads = Outfit("Head", Player, "Player");
            toni.AvailableShirts = Outfit("Shirt", Player, "Player");
            toni.AvailableTrousers = Outfit("Trouser", Player, "Player");
            toni.AvailableShoes = Outfit("Shoes", Player, "Player");
            // BuyCurrentItem calls GetCurrentDressCode on each entry, so one purchase redresses
            // both the shop model and the player.
            Clothes._dressedModels = new[] { ToniModel, toni };
            // The cap and the hat share the Heads slot. Buying the hat, for example, saves ID 2 as
            // the worn head and replaces the cap.
            ClothItem("Cap", ClothManager.ClothType.Heads, 1, 300, clothUI);
            ClothItem("Hat", ClothManager.ClothType.Heads, 2, 500, clothUI);
            ClothItem("RedShirt", ClothManager.ClothType.Shirts, 1, 400, clothUI);
            ClothItem("Jeans", ClothManager.ClothType.Trouser, 1, 600, clothUI);
            ClothItem("Sneakers", ClothManager.ClothType.Shoes, 1, 250, clothUI);
            // Until an item is tapped, the current item is null and BuyCurrentItem returns at
            // once.
            B.Btn("BuyCloth", clothUI, Clothes.BuyCurrentItem);
        }

        static WantedPlaceSpawner Door(string name, GameObject parent, WantedPlaceSpawner.DoorType door, WantedPlaceSpawner.ShopType shop, Vector3 at)
        {
            // Only objects tagged "Player" set the door off.
            var g = B.Trigger(name, parent, at);
            var w = g.AddComponent<WantedPlaceSpawner>();
            w._gm = GM;
            w._doorType = door;
            w._shopType = shop;
            w.activatorTags = new List<string> { "Player" };
            w._go_Pedestrain = Pedestrians;
            w._go_Traffic = Traffic;
            return w;
        }

        /// <summary>A shop zone with its brief panel, its Enter button, its camera and the shop's own UI
        /// (money, Close) that opening it shows.</summary>
        static ShopManager Shop(string name, GameObject parent, ShopManager.ShopType type, Vector3 at, out GameObject shopUI)
        {
            var g = B.Trigger(name, parent, at);
            B.Obj(name + "OpenSign", g, false);
            var s = g.AddComponent<ShopManager>();
            s.gm = GM; s.uic = UI;
            s.shopType = type;
            s.activatorTags = new List<string> { "Player" };
            // Every shop gets all three brief texts, whatever its type.
            s.weaponBriefText = "Guns and ammo. Step in to buy.";
            s.costumeBriefText = "New clothes for a new you.";
            s.carRepairText = "Repairs while you wait.";
            // The brief panel is a child of the main panel. When ClosingShop turns the main panel
            // off, the brief panel and the gun buy line under it go off too.
            s.ShopMainPanel = B.Obj(name + "MainPanel", Canvas, false);
            s.ShopBriefPanel = B.Obj(name + "BriefPanel", s.ShopMainPanel, false);
            s.shopBriefText = B.Txt(name + "BriefText", s.ShopBriefPanel);
            B.Btn("Enter" + name, s.ShopBriefPanel, s.OpenShop);
            var cam = B.Obj(name + "Camera", g, false);
            cam.AddComponent<Camera>();
            // The camera and its aim object are children of the zone, so both move with the shop.
            cam.AddComponent<CameraMoveShop>().tempObject = B.Obj(name + "CameraAim", g).transform;
            s.ShopCamera = cam.GetComponent<Camera>();
            s.ShopItems = B.Obj(name + "Items", g);

            // The panel is kept in a local as well as the out parameter because the closing
            // listeners below can capture a local but not the out parameter.
            var ui = shopUI = B.Obj(name + "UIPanel", Canvas, false);
            s._go_money = shopMoney.gameObject;
            s._txt_money = shopMoney;
            s._go_dragghint = B.Obj(name + "DragHint", ui, false);
            B.Btn("Close" + name, ui, s.CloseShop);
            // Opening shows this shop's panel and the shared money line, then unlocks the shop.
            // Because every shop uses the same money line, closing either shop hides it.
            s.WhileBuy = new ShopManager.TriggerEvents();
            s.WhileBuy.AddPersistentListener(() => ui.SetActive(true));
            s.WhileBuy.AddPersistentListener(() => shopMoney.gameObject.SetActive(true));
            s.WhileBuy.AddPersistentListener(s.UnlockShop);
            s.ClosingShop = new ShopManager.TriggerEvents();
            s.ClosingShop.AddPersistentListener(() => ui.SetActive(false));
            s.ClosingShop.AddPersistentListener(() => shopMoney.gameObject.SetActive(false));
            s.ClosingShop.AddPersistentListener(() => s.ShopMainPanel.SetActive(false));
            return s;
        }

        static vHealthItem ShopGun(string name, GameObject rack, vHealthItem.ItemType type, int weapon, float cost, GameObject gunUI)
        {
            // The buy point sits at the rack's own position, so each gun appears on its rack.
            var item = BuyPoint(name, rack, type, 0, cost, rack.transform.position);
            item.buyButton = gunBuyButton; item.buyText = gunBuyText;
            item.itemImage = gunItemImage; item.nameOfWeapon = gunWeaponName;
            item.buyid = weapon;
            item.gameObject.AddComponent<TweenPosition>().to = new Vector3(0, 0, -1);
            item.additionalItems = GunRacks;
            item.shopCamera = GunShop.ShopCamera.gameObject;
            item.backToWeaponsBtn = GunShop.backButton.gameObject;
            item.wholeShopClose = gunUI;
            // Both guns get the same Damage 60 and Range 80. Their text and bar go under the
            // shared buy line with names such as RifleStandDamage and RifleStandDamageBar.
            item.attributes = new[] { Attribute("Damage", 60, item.gameObject), Attribute("Range", 80, item.gameObject) };
            item.ThisBought = new vHealthItem.TriggerEvents();
            // The lambda captures weapon, so buying the rifle always marks index 4 and buying the
            // blades index 5.
            item.ThisBought.AddPersistentListener(() => PS.PlayerWeapons[weapon].SetWeaponAvailability(true));
            return item;
        }

        static Attributes Attribute(string name, float value, GameObject item) =>
            new Attributes { name = name, value = value, attributeText = B.Txt(item.name + name, gunBuy), barImage = B.Img(item.name + name + "Bar", gunBuy) };

        static GameObject[] Outfit(string slot, GameObject model, string prefix = "Worn")
        {
            // The size is fixed at five. An item ID of 5 or more would point past these parts.
            var parts = new GameObject[5];
            // Each part is a text child named prefix, slot and index, such as WornShirt3, showing
            // "Shirt 3".
            for (int i = 0; i < 5; i++) parts[i] = B.Txt(prefix + slot + i, model, slot + " " + i).gameObject;
            return parts;
        }

        /// <summary>A cloth item on the shop's shelf: tapping it selects it (its price goes to the till).</summary>
        static void ClothItem(string name, ClothManager.ClothType type, int id, int cost, GameObject shelf)
        {
            // The click lambda captures cp while it is still null. cp is assigned just below,
            // before any click can happen, so SelectItem gets the component.
            Clothprice cp = null;
            var b = B.Btn(name, shelf, () => Clothes.SelectItem(cp));
            cp = b.gameObject.AddComponent<Clothprice>();
            cp._clothManager = Clothes;
            cp.TypeOfItem = type; cp.IDOfItem = id; cp.CostOfItem = cost;
            // The price label reads, for example, "Cap 300$".
            B.Txt(name + "Price", b.gameObject, name + " " + cost + "$");
        }
    }
}
