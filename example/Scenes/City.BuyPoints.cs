// Scene 1, J4: buy points (hospital health, diner juice, ATM, lockpick shop, bat shop) with their shared buy UI and the
// health/cash video offers, an ammo pickup and a tree to cut for wood (the prop to shoot is J9's TargetCrate).
using UnityEngine;
using UnityEngine.UI;
using Invector;

namespace Example
{
    public static partial class CityScene
    {
        /// <summary>
        /// The five buy points are all vHealthItems made by BuyPoint, and each is assigned once in
        /// BuildBuyPoints.
        /// </summary>
        public static vHealthItem HealthPoint, JuicePoint, ATMPoint, LockPickPoint, BatShop;
        public static PickUpItem AmmoPickup;
        public static ResourceCollectionItem Tree;

        /// <summary>
        /// These shared UI fields are filled at the top of BuildBuyPoints, before the first
        /// BuyPoint call, because BuyPoint copies them into every item. Moving a BuyPoint call
        /// above them would hand the item nulls, and would throw at healthHud.gameObject.
        /// </summary>
        static GameObject buyUI, healthOfferPanel, atmOfferPanel, dinerPanel, buyButton;
        static Text buyText, healthOfferText, juiceText;
        static Image itemImage, dinerImage, weaponName;
        static vHUDController healthHud;

        static partial void BuildBuyPoints()
        {
            // The buy UI the points share: the Buy button, its price line, the item's picture and name.
            buyUI = B.Obj("BuyItemUI", Canvas);
            // The shared Buy button starts hidden, and its persistent onClick calls GM.UseItem.
            buyButton = B.Btn("Buy", buyUI, GM.UseItem, false).gameObject;
            buyText = B.Txt("BuyText", buyUI);
            itemImage = B.Img("ItemImage", buyUI, false);
            weaponName = B.Img("WeaponName", buyUI, false);
            // The HUD object that BuyPoint passes to every item as its hud.
            healthHud = B.Add<vHUDController>("HealthHUD", HUD);

            // The offer panels start hidden. Their video buttons use lambdas, so GM.rewardManager
            // is read when the button is clicked, not while the scene is built.
            healthOfferPanel = B.Obj("HealthRewardPanel", Canvas, false);
            healthOfferText = B.Txt("HealthRewardText", healthOfferPanel);
            B.Btn("WatchVideoHealth", healthOfferPanel, () => GM.rewardManager.ShowRewardedAd());
            atmOfferPanel = B.Obj("ATMRewardPanel", Canvas, false);
            B.Txt("ATMRewardText", atmOfferPanel, "Watch a video for 100$");
            B.Btn("WatchVideoCash", atmOfferPanel, () => GM.rewardManager.ShowRewardedAd());
            dinerPanel = B.Obj("DinerFoodPanel", Canvas, false);
            dinerImage = B.Img("DinerFoodImage", dinerPanel);
            // UI gets the same ATM and diner panels that BuyPoint gives each item.
            UI.rewardATMPanel = atmOfferPanel; UI.dinerPanel = dinerPanel;

            var points = B.Obj("BuyPoints", World);
            // The numbers are value, then cost: health gives 50 for free, and juice gives 30 for
            // 20.
            HealthPoint = BuyPoint("health", points, vHealthItem.ItemType.Drink_Item, 50, 0, new Vector3(48, 0, -18));
            JuicePoint = BuyPoint("Juice", points, vHealthItem.ItemType.MealHealth, 30, 20, new Vector3(-30, 0, 12));
            // The diner has its own price text and Buy button. These assignments come after
            // BuyPoint, so they replace the shared buyText and buyButton it wired in.
            juiceText = B.Txt("JuiceText", dinerPanel);
            JuicePoint.buyText = juiceText;
            JuicePoint.buyButton = B.Btn("BuyJuice", dinerPanel, GM.UseItem).gameObject;
            GM.JuiceRef = JuicePoint;
            // The ATM has value 0 and cost 0, and its model, screen and unlocked sign are children
            // of the point. Only the sign starts hidden.
            ATMPoint = BuyPoint("ATM", points, vHealthItem.ItemType.ATM_Machine, 0, 0, new Vector3(30, 0, -30));
            B.Obj("ATMModel", ATMPoint.gameObject); B.Obj("ATMScreen", ATMPoint.gameObject); B.Obj("ATMUnlockedSign", ATMPoint.gameObject, false);
            // A lockpick is one item for 150, and buying it counts towards the "Lockpick"
            // objective.
            LockPickPoint = BuyPoint("LockPickShop", points, vHealthItem.ItemType.LockPick, 1, 150, new Vector3(-12, 0, -25));
            LockPickPoint.incrementObjective = true; LockPickPoint.objectiveName = "Lockpick";
            BatShop = BuyPoint("BatShop", points, vHealthItem.ItemType.MeleeWeapon, 0, 100, new Vector3(-12, 0, 25));
            // Only the bat shop sets a buyid. The other points keep the field's default.
            BatShop.buyid = 1;

            // Ammo lying in the street: 30 rounds for the pistol (W_ID 2).
            var ammo = B.Trigger("AmmoPickup", World, new Vector3(5, 0, 15));
            // The pickup carries one ammo entry, the pistol's.
            ammo.AddComponent<AudioSource>();
            ammo.AddComponent<Renderer>();
            AmmoPickup = ammo.AddComponent<PickUpItem>();
            AmmoPickup.W_APU = new[] { new W_AmmoPickUp { WA_ID = 2, PickUpAmmoQuantity = 30 } };

            // A tree: three axe hits fell it, and it gives one wood.
            GM.playerInventory.Add(Resource("Wood", B.Txt("Wood", HUD), "Wood: "));
            // Unlike the buy points, the tree's BoxCollider is solid, not a trigger, and the tree
            // is tagged "Prop".
            var tree = B.Obj("Tree", World, true, "Prop");
            tree.transform.position = new Vector3(-8, 0, 8);
            tree.AddComponent<BoxCollider>();
            tree.AddComponent<AudioSource>();
            Tree = tree.AddComponent<ResourceCollectionItem>();
            Tree.ResourceType = ResourceCollectionItem.CollectionItemType.Tree;
            // With 30 health and 10 damage a hit, the tree's health reaches zero on the third hit.
            Tree.ResourceHealth = 30; Tree.DamageAmount = 10;
            // The event is made here because AddPersistentListener needs an instance now, and
            // FinishScene fills unset events only later.
            Tree.OnCompletionEvents = new ResourceCollectionItem.TriggerEvents();
            // This adds to the "Wood" resource that was put in the inventory just above.
            Tree.OnCompletionEvents.AddPersistentListener(() => GM.AddResource("Wood", 1));
        }

        /// <summary>
        /// BuyPoint makes a trigger at the world position with a sound source and a vHealthItem,
        /// and sets the item's kind, value and cost. It then wires in the shared UI held in the
        /// static fields.
        /// </summary>
        static vHealthItem BuyPoint(string name, GameObject parent, vHealthItem.ItemType type, float value, float cost, Vector3 at)
        {
            var g = B.Trigger(name, parent, at);
            g.AddComponent<AudioSource>();
            var item = g.AddComponent<vHealthItem>();
            item.gm = GM;
            item.Item_Type = type;
            item.value = value;
            item.item_cost = cost;
            item.hud = healthHud.gameObject;
            item.buyButton = buyButton;
            item.buyText = buyText;
            item.itemImage = itemImage;
            item.nameOfWeapon = weaponName;
            item.RewardedPanel_ATM = atmOfferPanel;
            item.RewardedPanel_Health = healthOfferPanel;
            item.rewardedText_Health = healthOfferText;
            item.DinerFood_Panel = dinerPanel;
            item.dinerFoodItem_Image = dinerImage;
            item.attributes = new Attributes[0];
            return item;
        }
    }
}
