/*
 * Exercises the gear screens (the skins page, the store's skin buttons and the weapons page)
 * through clicks, checking both the visible buttons and the saved data behind them. Stars and
 * CashCheat meet the two purchase conditions, while Shown, Slots and Skins read back what the
 * buttons display, the equipped weapon ids and skin ownership.
 */
using System.Linq;
using CommandoX;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class GearsTests : GameTest
	{
		/// <summary>
		/// What the player sees under the object, one "|" per line, without indentation.
		/// </summary>
		static string Shown(string name)
		{
			// Each line is trimmed and blank lines are dropped, so a button and its children
			// flatten into one string such as "SkinButton(Clone)  <button>|Selected
			// [SkinButtonSelected]|...".
			return string.Join("|", Commands.Show(name).Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0));
		}

		/// <summary>
		/// Marks objectives done in the mission data: each is a star.
		/// </summary>
		static void Stars(int count)
		{
			// Star i goes to environment i / 3, level 0, objective i % 3. Stars(2) marks
			// objectives 0 and 1 of environment 0, and Stars(6) fills level 0 of environments 0
			// and 1.
			for (int i = 0; i < count; i++)
				Missions.environments[i / 3].levels[0].objectivesCompleted[i % 3] = true;
		}

		static void CashCheat()
		{
			// Runs ApplyCheat with "cash" on the spawned cheats canvas. Every salary asserted
			// after a purchase here traces back to 10,000: 8,000 after a 2,000 skin, 8,500 after a
			// 1,500 weapon, and 2,000 after an 8,000 skin.
			Do("click OptionsButton", "click CheatsButton", "call CheatsCanvas(Clone) ApplyCheat cash", "click CloseCheatsButton");
		}

		static int[] Slots()
		{
			return new[] { WeaponSlots.slot1EquipedWeaponId, WeaponSlots.slot2EquipedWeaponId };
		}

		static SkinsData Skins
		{
			get { return SavegameManager.Instance.userData.skinsData; }
		}

		[Fact]
		public void SkinsPageBuysWithStarsAndCashAndSelects()
		{
			StartGame();
			Do("click GearsTab", "click GearsRightButton", "wait 1");
			// The first skin needs no stars, is already owned and starts selected.
			Assert.Equal("SkinButton(Clone)  <button>|Selected  [SkinButtonSelected]|SkinImage  [SkinCommando]|CharacterImage  [CharacterCommando]|SkinName  \"Commando\"|StarIcon  [Star]|StarsRequired  \"0\"|OwnedText  \"Owned\"", Shown("SkinButton(Clone)#1"));
			string desertFox = "SkinImage  [SkinDesertFox]|CharacterImage  [CharacterDesertFox]|SkinName  \"Desert Fox\"|StarIcon  [Star]|StarsRequired  \"2\"";
			Assert.Equal("SkinButton(Clone)  <button>|" + desertFox + "|BuyCashIcon  [Cash]|BuyCost  \"2,000\"", Shown("SkinButton(Clone)#2"));
			Assert.Contains("BuyCost  \"8,000\"", Shown("SkinButton(Clone)#3"));

			// The star check comes before the cash check: with 0 of 2 stars the popup asks for
			// stars, and only after Stars(2) does it ask for cash.
			Do("click Desert Fox", "wait 0.5");
			Assert.Equal("Desert Fox: You need more stars to purchase this skin", Popup());
			Stars(2);
			Do("click PopupOKButton", "wait 0.5", "click Desert Fox", "wait 0.5");
			Assert.Equal("Desert Fox: You don't have enough cash to purchase this skin", Popup());
			// A refused purchase neither unlocks the skin nor changes the active skin.
			Assert.True(Skins.skins[1].locked);
			Assert.Equal(0, Skins.activeSkin);

			Do("click PopupOKButton", "wait 0.5");
			CashCheat();
			// With both conditions met, one click both buys and selects.
			Do("click Desert Fox");
			Salary(8000f);
			Assert.False(Skins.skins[1].locked);
			Assert.Equal(1, Skins.activeSkin);
			Assert.Equal("SkinButton(Clone)  <button>|Selected  [SkinButtonSelected]|" + desertFox + "|OwnedText  \"Owned\"", Shown("SkinButton(Clone)#2"));
			Assert.DoesNotContain("Selected", Shown("SkinButton(Clone)#1"));

			// Clicking an owned skin only selects it, so the salary stays at 8,000.
			Do("click Commando");
			Assert.Equal(0, Skins.activeSkin);
			Assert.Contains("Selected", Shown("SkinButton(Clone)#1"));
			Salary(8000f);
		}

		[Fact]
		public void StoreSkinButtonsBuyAndTheLevelWearsTheActiveSkin()
		{
			StartGame();
			Do("click StoreTab");
			Assert.Equal("8,000", Text("StoreSkinButton2/Label"));
			// StoreSkinButton2 sells the skin at index 2 and refuses it for lack of stars, just as
			// the gears page does.
			Do("click StoreSkinButton2", "wait 0.5");
			Assert.Equal("Ghost: You need more stars to purchase this skin", Popup());
			Do("click PopupOKButton", "wait 0.5");
			Stars(6);
			CashCheat();
			Do("click StoreSkinButton2");
			Salary(2000f);
			Assert.False(Skins.skins[2].locked);
			Assert.Equal(2, Skins.activeSkin);

			// The level's player wears the active skin's body and head materials.
			Do("load City1", "wait 1");
			Assert.Equal("Skin2Body", Get<Renderer>("Player/Body").sharedMaterial.name);
			Assert.Equal("Skin2Head", Get<Renderer>("Player/Head").sharedMaterial.name);
		}

		[Fact]
		public void WeaponsPageBuysEquipsAndSavesSlots()
		{
			StartGame();
			Do("click GearsTab");
			Assert.Equal("WeaponButton(Clone)  <button>|WeaponImage  [WeaponShotgun]|WeaponName  \"Shotgun\"|WeaponType  \"Close range\"|CostIcon  [Cash]|WeaponCost  \"1500\"|LockIcon  [Lock]", Shown("WeaponButton(Clone)#3"));
			Assert.Contains(Find("WeaponButton(Clone)#1").GetComponentsInChildren<Text>(true), t => t.text == "--");
			Assert.Contains("EquippedText  \"E1\"", Shown("WeaponButton(Clone)#1"));

			Do("click Shotgun", "wait 0.5");
			Assert.Equal("Shotgun: You don't have enough cash to purchase this weapon", Popup());
			Do("click PopupOKButton", "wait 0.5");
			CashCheat();
			// The first click after the cheat buys the shotgun, leaving 8,500, and the next click
			// equips it.
			Do("click Shotgun");
			Salary(8500f);
			Assert.Equal("WeaponButton(Clone)  <button>|Selected  [WeaponButtonSelected]|WeaponImage  [WeaponShotgun]|WeaponName  \"Shotgun\"|WeaponType  \"Close range\"|OwnedText  \"Owned\"", Shown("WeaponButton(Clone)#3"));

			// Equipping takes slot 1 and moves the old slot 1 weapon to slot 2; one already in a slot keeps it.
			Do("click Shotgun");
			// Shotgun, id 2, takes slot 1 and pushes id 0 to slot 2; Rifle, id 1, then gives {1,
			// 2}.
			Assert.Equal(new[] { 2, 0 }, Slots());
			Do("click Rifle");
			Assert.Equal(new[] { 1, 2 }, Slots());
			Do("click Shotgun");
			Assert.Equal(new[] { 1, 2 }, Slots());
			Do("click Rifle");
			Assert.Equal(new[] { 1, 2 }, Slots());
			Assert.Contains("EquippedText  \"E1\"", Shown("WeaponButton(Clone)#2"));
			Assert.Contains("EquippedText  \"E2\"", Shown("WeaponButton(Clone)#3"));
			Assert.DoesNotContain("Equipped", Shown("WeaponButton(Clone)#1"));

			// After the rebuild from disk, the slots, ownership and cash all come back as saved.
			Restart();
			Do("click GearsTab");
			Assert.Equal(new[] { 1, 2 }, Slots());
			Assert.Contains("EquippedText  \"E2\"", Shown("WeaponButton(Clone)#3"));
			Assert.Contains("OwnedText", Shown("WeaponButton(Clone)#3"));
			Salary(8500f);
		}

		[Fact]
		public void GearsPageSlidesBetweenWeaponsAndSkins()
		{
			StartGame();
			Do("click GearsTab");
			Assert.False(Get<Button>("GearsLeftButton").interactable);
			Assert.False(Find("SkinsPage").activeSelf);
			Assert.Equal("Weapons", Text("GearsTitle2"));
			Assert.Equal("Skins", Text("GearsTitle3"));

			Do("click GearsRightButton");
			Assert.True(Find("WeaponsPage").activeSelf && Find("SkinsPage").activeSelf);
			// Mid-slide both pages are active, with the skins page between its 1920 start and 0
			// and the title bar moving left.
			Assert.InRange(Find("SkinsPage").transform.localPosition.x, 1f, 1919f);
			Assert.True(Find("GearsTitleBar").transform.localPosition.x < -1f);
			// After a second the slide is over: the weapons page is hidden and the titles have
			// shifted by one.
			Do("wait 1");
			Assert.False(Find("WeaponsPage").activeSelf);
			Assert.Equal(0f, Find("SkinsPage").transform.localPosition.x);
			Assert.Equal(0f, Find("GearsTitleBar").transform.localPosition.x);
			Assert.Equal("Skins", Text("GearsTitle2"));
			Assert.Equal("Weapons", Text("GearsTitle1"));
			Assert.True(Get<Button>("GearsLeftButton").interactable);
			Assert.False(Get<Button>("GearsRightButton").interactable);

			Do("click GearsLeftButton", "wait 1");
			Assert.False(Find("SkinsPage").activeSelf);
			// Sliding back parks the skins page at 1920 and deactivates it.
			Assert.Equal(1920f, Find("SkinsPage").transform.localPosition.x);
			Assert.Equal(0f, Find("WeaponsPage").transform.localPosition.x);
			Assert.Equal("Weapons", Text("GearsTitle2"));
			Assert.False(Get<Button>("GearsLeftButton").interactable);
			Assert.True(Get<Button>("GearsRightButton").interactable);
		}
	}
}
