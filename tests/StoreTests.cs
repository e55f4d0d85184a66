/*
 * Tests for the store tab. Paid items are bought through PurchaseStore, which fails unless
 * SucceedNextPurchase is called first. The watched-ad reward pays 500 and then locks the button
 * until storeNextWatchADTimeTicks. The ad result comes from the ADS_RESULT environment variable.
 * Each test reads popups, UI text and the player's saved data.
 */
using System;
using CommandoX;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class StoreTests : GameTest
	{
		static PlayerData Player
		{
			// Read through SavegameManager.Instance on each use, so it always reaches the current
			// save data.
			get { return SavegameManager.Instance.userData.playerData; }
		}

		[Fact]
		public void StoreShowsPricesImagesAndAmounts()
		{
			StartGame();
			Do("click StoreTab");
			Assert.Equal(PurchaseStore.DefaultPriceString, Text("PremiumCost"));
			string[] images = { "CashSmall", "CashMedium", "CashLarge" };
			string[] amounts = { "5,000", "20,000", "60,000" };
			// Each of the three salary bonuses shows its cash image, its amount with separators
			// and the default price string.
			for (int i = 0; i < 3; i++)
			{
				Assert.Equal(images[i], Sprite("SalaryBonus" + i + "/BonusImage"));
				Assert.Equal(amounts[i], Text("SalaryBonus" + i + "/BonusSalary"));
				Assert.Equal(PurchaseStore.DefaultPriceString, Text("SalaryBonus" + i + "/BonusCost"));
			}
		}

		[Fact]
		public void UnpaidPurchasesShowPurchaseFailedAndGrantNothing()
		{
			StartGame();
			Do("click StoreTab", "click PremiumButton", "wait 0.5");
			// An unpaid purchase shows this popup with nothing after the colon.
			Assert.Equal("Purchase Failed: ", Popup());
			Do("click PopupOKButton", "wait 0.5", "click SalaryBonus1", "wait 0.5");
			Assert.Equal("Purchase Failed: ", Popup());
			Assert.False(GameData.Instance.PremiumMode);
			// Nothing is granted: premium stays off, the salary stays 0 and no purchase dialog
			// opens.
			Salary(0f);
			Assert.False(Find("PurchaseDialog").activeInHierarchy);
		}

		[Fact]
		public void PaidPurchasesGrantPremiumAndSalaryBonus()
		{
			StartGame();
			Do("click StoreTab");
			// Called before each purchase that should succeed, so the premium buy and the bonus
			// buy each have their own call.
			PurchaseStore.SucceedNextPurchase();
			Do("click PremiumButton", "wait 0.5");
			Assert.True(GameData.Instance.PremiumMode);
			Assert.False(Find("PurchaseDialog").activeInHierarchy);
			PurchaseStore.SucceedNextPurchase();
			Do("click SalaryBonus2", "wait 0.5");
			Salary(60000f);
			Assert.Equal("60,000", Text("MenuBar/SalaryText"));
			// A paid bonus opens the purchase dialog with its image and amount, and shows no
			// popup.
			Assert.True(Find("PurchaseDialog").activeInHierarchy);
			Assert.Equal("Salary Bonus Purchased", Text("PurchaseTitle"));
			Assert.Equal("CashLarge", Sprite("PurchaseCashImage"));
			Assert.Equal("60,000", Text("PurchaseCash"));
			Assert.Null(Popup());
		}

		[Fact]
		public void WatchADForCashPaysThenLocksWithCountdown()
		{
			StartGame();
			Do("click StoreTab");
			Assert.Equal("500", Text("WatchADCash"));
			Assert.False(Find("WatchADLock").activeSelf);
			long before = DateTime.Now.Ticks;
			Do("click StoreWatchADButton", "wait 0.1");
			Salary(500f);
			// The lock time must be 10800 to 10801 seconds after the click, which allows for the
			// time the click takes.
			Assert.InRange(Player.storeNextWatchADTimeTicks - before, 10800 * TimeSpan.TicksPerSecond, 10801 * TimeSpan.TicksPerSecond);
			Assert.True(Find("WatchADLock").activeSelf);
			// Only the pattern of the timer text is checked, because it keeps counting down.
			Assert.Matches(@"^59:5\d:\d\d$", Text("WatchADTimer"));
			// A click while locked pays nothing, so the salary stays at 500.
			Do("click StoreWatchADButton");
			Salary(500f);

			// 1 min 2.8 s left shows "01:02:48" (sixtieths); once the time has passed the button pays again.
			Player.storeNextWatchADTimeTicks = DateTime.Now.Ticks + TimeSpan.FromSeconds(62.8).Ticks;
			Do("wait 0.04");
			Assert.Matches("^01:02:4\\d$", Text("WatchADTimer"));
			// Setting the lock time one tick in the past hides the lock, and the next click pays
			// another 500, for 1000.
			Player.storeNextWatchADTimeTicks = DateTime.Now.Ticks - 1;
			Do("wait 0.1");
			Assert.False(Find("WatchADLock").activeSelf);
			Do("click StoreWatchADButton");
			Salary(1000f);
		}

		[Fact]
		public void SkippedOrFailedADShowsItsPopupAndPaysNothing()
		{
			StartGame();
			Do("click StoreTab");
			// The variable is read at each ad, so changing it between clicks changes the next
			// result.
			Environment.SetEnvironmentVariable("ADS_RESULT", "Skipped");
			Do("click StoreWatchADButton", "wait 0.5");
			Assert.Equal("AD Skipped: Watch complete AD to get reward", Popup());
			Environment.SetEnvironmentVariable("ADS_RESULT", "Failed");
			Do("click PopupOKButton", "wait 0.5", "click StoreWatchADButton", "wait 0.5");
			Assert.Equal("AD Failed: AD Failed to load", Popup());
			Salary(0f);
			// A failed or skipped ad sets no lock time, so the ticks stay 0 and the lock stays
			// hidden.
			Assert.Equal(0L, Player.storeNextWatchADTimeTicks);
			Assert.False(Find("WatchADLock").activeSelf);
		}
	}
}
