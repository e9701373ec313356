/*
 * Tests the mod against the stubs through the shared static instances: the static constructor
 * starts it once and waits at most about ten seconds for its Harmony patches, then each test
 * checks patch ownership, the startup line, the world text shown on pickup, type colours or
 * silence without a console.
 */
using System.IO;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ItemType = ItemDrop.ItemData.ItemType;

public class PelraLixTests
{
	static readonly System.Reflection.MethodInfo[] Patched = { AccessTools.Method(typeof(Humanoid), "Pickup"), AccessTools.Method(typeof(Player), "SetLocalPlayer") };

	static PelraLixTests()
	{
		PelraLix.PelraLix.Main(null);
		// Makes 100 tries of 100 ms; if patches are still missing after that, the ownership test
		// fails.
		for (int i = 0; i < 100 && Patched.Any(m => Harmony.GetPatchInfo(m) == null); i++) System.Threading.Thread.Sleep(100);
	}

	/// <summary>
	/// Points Console.Out at a fresh writer and does not restore it.
	/// </summary>
	static string Output(System.Action action)
	{
		var writer = new StringWriter();
		System.Console.SetOut(writer);
		action();
		return writer.ToString();
	}

	[Fact]
	public void Start_PatchesUnderTheModsId()
	{
		Assert.EndsWith(".pelralix", Assert.Single(Patched.SelectMany(m => Harmony.GetPatchInfo(m).Owners).Distinct()));
	}

	[Fact]
	public void SetLocalPlayer_PrintsStartupLine()
	{
		Console.instance = new GameObject().AddComponent<Console>();
		var player = new Player();
		Assert.Matches(@"^\[[^\]]+\]: Player Startup - Mod Initiated Successfully\r?\n$", Output(player.SetLocalPlayer));
		Assert.Same(player, Player.m_localPlayer);
	}

	[Fact]
	public void Pickup_ShowsNameNearItem()
	{
		var damageText = DamageText.instance = new GameObject().AddComponent<DamageText>();
		damageText.m_worldTextBase = new GameObject();
		var baseText = damageText.m_worldTextBase.AddComponent<Text>();
		damageText.m_largeFontSize = 24;
		Localization.instance.m_translations["$item_wood"] = "Wood";
		var go = new GameObject();
		go.transform.position = new Vector3(1, 2, 3);
		var shared = go.AddComponent<ItemDrop>().m_itemData.m_shared;
		shared.m_name = "$item_wood";
		shared.m_itemType = ItemType.Material;

		// A plain Humanoid is enough, since the patched method is Humanoid.Pickup.
		new Humanoid().Pickup(go);

		var shown = Assert.Single(damageText.m_worldTexts);
		Assert.Equal("Wood", shown.m_textField.text);
		Assert.Equal(new Color(0.5f, 1, 0.5f, 1), shown.m_textField.color);
		Assert.Equal(24, shown.m_textField.fontSize);
		// Each coordinate must be from 0 up to below 0.25 above the item's, e.g. x in [1, 1.25).
		Assert.All(new[] { shown.m_worldPos.x - 1, shown.m_worldPos.y - 2, shown.m_worldPos.z - 3 }, d => Assert.True(d >= 0 && d < 0.25f));
		Assert.Equal(0f, shown.m_timer);
		// The shown text must be a copy, not the template's own Text.
		Assert.NotSame(baseText, shown.m_textField);
	}

	/// <summary>
	/// The undefined value 99 must give grey (0.5, 0.5, 0.5); alpha is 1 in every row.
	/// </summary>
	[Theory]
	[InlineData(ItemType.Ammo, 1, 0.7f, 1)]
	[InlineData(ItemType.Legs, 0.5f, 1, 1)]
	[InlineData((ItemType)99, 0.5f, 0.5f, 0.5f)]
	public void GetTypeColor_OwnGroupedAndGrey(ItemType type, float r, float g, float b)
	{
		Assert.Equal(new Color(r, g, b, 1), PelraLix.PelraLix.GetTypeColor(type));
	}

	[Fact]
	public void PrintOut_WithoutConsole_PrintsNothing()
	{
		Console.instance = null;
		Assert.Equal("", Output(() => PelraLix.PelraLix.PrintOut("x")));
	}
}
