/*
 * Shows the name of each item a humanoid successfully picks up as floating, colour-coded text in
 * the world, reusing the game's damage-number display. Main starts a background thread that polls
 * once a second until Humanoid.Pickup resolves by reflection, then applies every Harmony patch in
 * the assembly. The Pickup postfix hands the picked-up object's item data to WorldDisplay, which
 * builds a world text entry, colours it with GetTypeColor and adds it to DamageText's list. A
 * prefix on Player.SetLocalPlayer prints a startup line to the in-game console.
 */
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;

namespace PelraLix
{
	public class PelraLix
	{
		public static void Main(string[] args) {
			new System.Threading.Thread(() => {
				var harmony = new Harmony("com.valheim.pelralix");
				bool pickupResolved;
				// The sleep follows the check, so the thread always waits at least one second,
				// even when the method is found on the first try.
				do { pickupResolved = AccessTools.Method(typeof(Humanoid), "Pickup") != null;
					System.Threading.Thread.Sleep(1000); 
				} while (!pickupResolved);
				harmony.PatchAll();
			}).Start();
		}
		
		public static void PrintOut(string log) {
			Console console = Console.instance;
			// Messages are dropped silently while no console instance exists.
			if (console == null) return;
			console.Print("[Cynebex-PickupWorldDisplay]" + ": " + log);
		}

		/// <summary>
		/// None and Misc share the same blue, and any type not listed falls through to grey.
		/// </summary>
		public static Color GetTypeColor(ItemDrop.ItemData.ItemType type) {
			switch (type) {
				case ItemDrop.ItemData.ItemType.None:
					return new Color(0.5f, 0.5f, 1, 1);
				case ItemDrop.ItemData.ItemType.Material:
					return new Color(0.5f, 1, 0.5f, 1);
				case ItemDrop.ItemData.ItemType.Consumable:
					return new Color(1, 1, 0.5f, 1);
				case ItemDrop.ItemData.ItemType.OneHandedWeapon:
				case ItemDrop.ItemData.ItemType.Bow:
				case ItemDrop.ItemData.ItemType.Shield:
				case ItemDrop.ItemData.ItemType.Helmet:
				case ItemDrop.ItemData.ItemType.Chest:
				case ItemDrop.ItemData.ItemType.Legs:
				case ItemDrop.ItemData.ItemType.Hands:
				case ItemDrop.ItemData.ItemType.Shoulder:
					return new Color(0.5f, 1, 1, 1);
				case ItemDrop.ItemData.ItemType.Ammo:
					return new Color(1, 0.7f, 1, 1);
				case ItemDrop.ItemData.ItemType.Customization:
					return new Color(1, 0.2f, 1, 1);
				case ItemDrop.ItemData.ItemType.Trophie:
					return new Color(1, 0.8f, 0.2f, 1);
				case ItemDrop.ItemData.ItemType.Torch:
					return new Color(1, 0.5f, 0.5f, 1);
				case ItemDrop.ItemData.ItemType.Misc:
					return new Color(0.5f, 0.5f, 1, 1);
				case ItemDrop.ItemData.ItemType.Utility:
					return new Color(0.2f, 0.2f, 1, 1);
				case ItemDrop.ItemData.ItemType.Tool:
					return new Color(0.2f, 1, 1, 1);
				case ItemDrop.ItemData.ItemType.Attach_Atgeir:
					return new Color(1, 1, 1, 1);
				default:
					return new Color(0.5f, 0.5f, 0.5f, 1);
			}
		}
		
		[HarmonyReversePatch(HarmonyReversePatchType.Original)]
		[HarmonyPatch(typeof(Humanoid), "Pickup")]
		public static class Pickup
		{
			public static void Postfix(Humanoid __instance, bool __result, ref GameObject go) {
				// __result is Pickup's return value, so failed pickups show no text.
				if (!__result) return;
				ItemDrop component = go.GetComponent<ItemDrop>();
				AddInworldText_Patch.WorldDisplay(DamageText.instance, component.m_itemData.m_shared.m_name, go.transform.position, component.m_itemData);
			}
		}

		[HarmonyPatch(typeof(DamageText))]
		public static class AddInworldText_Patch
		{
			public static void WorldDisplay(DamageText damageText, string display, Vector3 pos, ItemDrop.ItemData itemData) {
				DamageText.WorldTextInstance worldText = new DamageText.WorldTextInstance();
				
				Color color = GetTypeColor(itemData.m_shared.m_itemType);

				// Each axis gets a positive offset of 0 to 0.25 units, so several pickups at one
				// spot spread out instead of stacking exactly.
				float x = UnityEngine.Random.Range(0f, 0.25f);
				float y = UnityEngine.Random.Range(0f, 0.25f);
				float z = UnityEngine.Random.Range(0f, 0.25f);
				
				worldText.m_worldPos = new Vector3(pos.x + x, pos.y + y, pos.z + z);
				// The template is cloned as a child of the DamageText object.
				worldText.m_gui = UnityEngine.Object.Instantiate(damageText.m_worldTextBase, damageText.transform);
				worldText.m_textField = worldText.m_gui.GetComponent<Text>();
				damageText.m_worldTexts.Add(worldText);

				worldText.m_textField.color = color;
				worldText.m_textField.fontSize = damageText.m_largeFontSize;

				// The shared item name is passed through localization before display.
				worldText.m_textField.text = Localization.instance.Localize(display);
				worldText.m_timer = 0f;
			}
		}
		
		[HarmonyPatch(typeof(Player), nameof(Player.SetLocalPlayer))]
		public class SetLocalPlayer_Patch {
			public static SetLocalPlayer_Patch instance;
			
			/// <summary>
			/// Returning true lets the original SetLocalPlayer run after this prefix.
			/// </summary>
			static bool Prefix(Player __instance) {
				// Each call builds a new instance, which replaces the static instance.
				new SetLocalPlayer_Patch().Awake();
				return true;
			}

			public void Awake() {
				instance = this;
				PrintOut("Player Startup - Mod Initiated Successfully");
			}
		}
	}
}
