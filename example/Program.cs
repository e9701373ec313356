// The host's part: the loader starts the mod, the game sets its local player, who picks up each item given.
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;

// Runs the mod in a minimal scene: once its Harmony patches appear, it builds a console, a
// damage-text object with a Text template and a local player, has the player pick up one item per
// argument, and prints every world text left behind.
PelraLix.PelraLix.Main(args);
// Polled every 100 ms, with no limit, until both have patch info.
var patched = new[] { AccessTools.Method(typeof(Humanoid), "Pickup"), AccessTools.Method(typeof(Player), "SetLocalPlayer") };
while (System.Array.Exists(patched, m => Harmony.GetPatchInfo(m) == null)) System.Threading.Thread.Sleep(100);

// Needed before SetLocalPlayer; the tests expect nothing to be printed without it.
Console.instance = new GameObject().AddComponent<Console>();
var damageText = DamageText.instance = new GameObject().AddComponent<DamageText>();
damageText.m_worldTextBase = new GameObject();
damageText.m_worldTextBase.AddComponent<Text>();
damageText.m_worldTextBase.transform.parent = damageText.transform;
damageText.m_largeFontSize = 24;
var player = new Player();
player.SetLocalPlayer();

for (int i = 0; i < args.Length; i++)
{
	// Wood:Material gives key $item_wood, translated back to Wood, and type Material.
	var parts = args[i].Split(':');
	var key = "$item_" + parts[0].ToLower();
	Localization.instance.m_translations[key] = parts[0];
	var go = new GameObject();
	go.transform.position = new Vector3(i, 1, 2);
	var shared = go.AddComponent<ItemDrop>().m_itemData.m_shared;
	shared.m_name = key;
	shared.m_itemType = System.Enum.Parse<ItemDrop.ItemData.ItemType>(parts[1]);
	player.Pickup(go);
}

foreach (var text in damageText.m_worldTexts)
{
	var c = text.m_textField.color;
	var p = text.m_worldPos;
	System.Console.WriteLine($"{text.m_textField.text}: colour ({c.r}, {c.g}, {c.b}, {c.a}) at ({p.x:0.000}, {p.y:0.000}, {p.z:0.000}), font size {text.m_textField.fontSize}");
}
