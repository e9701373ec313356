// Stand-in for the game: only the members that the mod and its host use.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Humanoid
{
	/// <summary>
	/// Always returns true and stores nothing; the game's own Pickup adds the item to the inventory
	/// and can fail.
	/// </summary>
	public bool Pickup(GameObject go) => true;
}

public class Player : Humanoid
{
	public static Player m_localPlayer;
	public void SetLocalPlayer() => m_localPlayer = this;
}

public class ItemDrop : Component
{
	public ItemData m_itemData = new ItemData();

	public class ItemData
	{
		public SharedData m_shared = new SharedData();

		public class SharedData
		{
			public string m_name;
			public ItemType m_itemType;
		}

		public enum ItemType { None, Material, Consumable, OneHandedWeapon, Bow, Shield, Helmet, Chest, Legs, Hands, Shoulder, Ammo, Customization, Trophie, Torch, Misc, Utility, Tool, Attach_Atgeir }
	}
}

public class DamageText : Component
{
	public static DamageText instance;
	public GameObject m_worldTextBase;
	public int m_largeFontSize;
	public List<WorldTextInstance> m_worldTexts = new List<WorldTextInstance>();

	public class WorldTextInstance
	{
		public Vector3 m_worldPos;
		public GameObject m_gui;
		public Text m_textField;
		public float m_timer;
	}
}

public class Console : Component
{
	public static Console instance;

	public void Print(string text) => System.Console.WriteLine(text);
}

public class Localization
{
	public static Localization instance = new Localization();
	public Dictionary<string, string> m_translations = new Dictionary<string, string>();

	public string Localize(string text) => text.StartsWith("$") && m_translations.TryGetValue(text, out var translated) ? translated : text;
}
