/*
 * Exercises the menus that change what the player owns or has picked: the wrestler grid, carousel
 * and list, purchases and unlock-all behind a store flag, the combo inventory with its tutorial,
 * the entrance mode, the profile and the daily reward. Tests tap UI objects by name and read the
 * outcome both from GC's stored values and from labels on screen. Several relaunch or reboot the
 * game to show that the values persist. The coin figures start from a balance of 200, which the
 * tests assert before spending.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SelectionTests : GameTest
    {
        /// <summary>
        /// GameObject.Find returns null for a missing or inactive object, so the chained
        /// GetComponent then throws.
        /// </summary>
        static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

        /// <summary>Swipes the carousel on by the given number of wrestlers.</summary>
        static void Swipe(int items)
        {
            // Each swipe must report a focus. Only the reply's start is checked, so which wrestler
            // it names is not pinned.
            for (int i = 0; i < items; i++) Assert.StartsWith("focused", Commands.Swipe("Selector", "next"));
        }

        void OpenCarousel()
        {
            Frames(2);
            Tap("PlayersButton");
            Frames(1);
        }

        [Fact]
        public void TheGridStoresTheUnlockedPickShowsItsStatsAndTheMenuWrestlerShowsIt()
        {
            Frames(2);
            Tap("PlayerSelectionButton");
            Frames(1);
            Tap("primary1");
            // Tapping primary1 stores 3: the button's index and the stored number differ.
            Assert.Equal(3, GC.GetSelectedPlayer(0));
            Assert.Equal("55 %", TextOf("primaryStrengthText"));
            Assert.Equal("70 %", TextOf("primaryStaminaText"));
            Tap("primary2");
            // The tap on primary2 leaves 3 stored and shows a buy button instead, so a locked pick
            // is not saved.
            Assert.Equal(3, GC.GetSelectedPlayer(0));
            Assert.NotNull(GameObject.Find("PrimaryBuyButton"));
            Tap("NextButton");
            Frames(3);
            // After Next, Wrestler3 is the only active model in the setup's list.
            Assert.Equal(new[] { "Wrestler3" }, Live<SetupMyPlayerScript>().Players.Where(p => p.activeSelf).Select(p => p.name));
            Tap("PlayerSelectionButton"); // opened again, the saved picks stay
            Frames(1);
            // The second slot holds 2 without being touched here.
            Assert.Equal((3, 2), (GC.GetSelectedPlayer(0), GC.GetSelectedPlayer(1)));
            NoExceptions();
        }

        [Fact]
        public void CarouselAndListRefuseAWrestlerAlreadyInTheTeamAndFillTheNextSlot()
        {
            OpenCarousel();
            var carousel = Live<PlayerSelectionManager>();
            // One swipe lands on a wrestler already in the team, so Select is refused with a
            // message.
            Swipe(1);
            Tap("SelectButton");
            Assert.Equal("Player Already Selected", carousel.txtAlreadySelected.text);
            Seconds(1.3f);
            // The message is cleared again within 1.3 s.
            Assert.Equal("", carousel.txtAlreadySelected.text);
            Swipe(2);
            // Compared to three decimals.
            Assert.Equal(0.6f, carousel.staminaSlider.fillAmount, 3);
            Tap("SelectButton");
            // After this Select the picks read 4 and 2. The first slot's button then shows the
            // sprite Avatar3, one below the pick.
            Assert.Equal(new[] { 4, 2 }, new[] { GC.GetSelectedPlayer(0), GC.GetSelectedPlayer(1) });
            Assert.Equal("Avatar3", carousel.PlayersButton[0].transform.Find("Frame/Avatar").GetComponent<Image>().sprite.name);

            Tap("TeamButton");
            Frames(1);
            Tap("Wrestler4");
            Tap("Wrestler5");
            Tap("Wrestler3");
            // After the three list taps the picks read 3 and 2.
            Assert.Equal(new[] { 3, 2 }, new[] { GC.GetSelectedPlayer(0), GC.GetSelectedPlayer(1) });
            NoExceptions();
        }

        [Fact]
        public void BuyingALockedWrestlerTakesItsPriceAndKeepsItUnlockedTooFewCoinsOpenTheDialog()
        {
            OpenCarousel();
            // The first focused wrestler's price shows without a swipe, and it has no purchase
            // button.
            Assert.Equal("0", TextOf("Price")); // the first focus shows at once
            Assert.Null(GameObject.Find("PurchaseButton"));
            Swipe(4);
            Assert.Equal("500", TextOf("Price"));
            Tap("PurchaseButton");
            // The dialog shows the shortfall: a price of 500 against the balance of 200 needs 300.
            Assert.Equal("300", Live<InsufficientAmountDialogListener>().neededCoinsLabel.text);
            Tap("WatchVideoButton");
            Assert.Equal("No Video Available at this moment", Live<AlertDialogManager>().descriptionLabel.text);
            // A failed buy and an unavailable video leave the balance at 200.
            Assert.Equal(200, GC.getCoins());

            // updateCoins sets the balance rather than adding to it: 600 minus the price of 500
            // leaves the 100 asserted below. Adding to 200 would have left 300.
            GC.updateCoins(600);
            Tap("PurchaseButton");
            Assert.Equal(100, GC.getCoins());
            Assert.Equal("100", Live<HeaderMenuListener>().coinsLabel.text);
            Assert.True(GC.IsPlayerUnlocked(4));
            // Lock objects are named one above the wrestler index, so unlocking index 4 removes
            // Lock5.
            Assert.Null(GameObject.Find("Lock5"));
            Launcher.Relaunch();
            OpenCarousel();
            Assert.True(GC.IsPlayerUnlocked(4));
            Assert.Null(GameObject.Find("Lock5"));
            // After a relaunch the purchase is still there and the next wrestler is still locked.
            Assert.NotNull(GameObject.Find("Lock6"));
            NoExceptions();
        }

        [Fact]
        public void TheListShowsLocksByZeroBasedIndexAndBuysTheWrestlerLastClicked()
        {
            Frames(2);
            GC.updateCoins(700);
            Tap("TeamButton");
            Frames(1);
            // In the list, Wrestler2 has no lock and Wrestler3 has one.
            Assert.Null(GameObject.Find("TeamMenu/Scroll/Content/Wrestler2/Lock"));
            Assert.NotNull(GameObject.Find("TeamMenu/Scroll/Content/Wrestler3/Lock"));
            Tap("Wrestler5");
            Tap("BuyButton");
            // 700 minus 500 leaves 200. The object tapped, Wrestler5, unlocks index 4.
            Assert.Equal(200, GC.getCoins());
            Assert.True(GC.IsPlayerUnlocked(4));
            Assert.Null(GameObject.Find("Wrestler5/PriceTag"));
            NoExceptions();
        }

        [Fact]
        public void UnlockAllUnlocksNothingUnpaidAndAllTwelveWhenPaidWithoutRemovingAdsAndARestoreGivesThemBack()
        {
            OpenCarousel();
            var carousel = Live<PlayerSelectionManager>();
            Tap("PlayersMenu/UnlockAllButton");
            // Without the paid flag, the tap unlocks nothing and the button stays shown.
            Assert.False(GC.IsPlayerUnlocked(4));
            Assert.True(carousel.unlockAllButton.activeSelf);
            try
            {
                // The flag is static, so the finally block clears it even when the tap throws.
                // Otherwise later tests would run with it set.
                StoreController.TestPaid = true;
                Tap("PlayersMenu/UnlockAllButton");
            }
            finally { StoreController.TestPaid = false; }
            // All twelve indices from 0 to 11 are unlocked.
            Assert.All(Enumerable.Range(0, 12), i => Assert.True(GC.IsPlayerUnlocked(i)));
            Assert.False(carousel.unlockAllButton.activeSelf);
            // Unlock-all leaves ads on.
            Assert.True(AdConstants.shouldDisplayAds());
            // Reinstalled on the same device: a restore gives the purchase back.
            Application.Quit();
            // The stored preferences file is deleted before a fresh boot, so only the restore can
            // bring the unlocks back.
            System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
            Launcher.Boot();
            Frames(2);
            Tap("RestoreButton");
            Assert.All(Enumerable.Range(0, 12), i => Assert.True(GC.IsPlayerUnlocked(i)));
            Assert.True(AdConstants.shouldDisplayAds());
            NoExceptions();
        }

        /// <summary>
        /// Lists the names of the combo inventory's items in their order.
        /// </summary>
        static string[] Inventory() => Live<ComboSelectionMenuManager>().inventoryItems.Select(i => i.name).ToArray();

        void OpenCombos()
        {
            Frames(2);
            Tap("CombosButton");
            Frames(1);
        }

        [Fact]
        public void CombosFirstOpenRunsTheTutorialBuyingAndRemovingPayAndTheChoiceComesBack()
        {
            OpenCombos();
            var tutorial = Live<ComboTutorialManager>();
            // The first opening of the menu starts in the tutorial state, with only combo 0 owned
            // and 200 coins.
            Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Tutorial, ComboSelectionMenuManager.state);
            Assert.Equal("Select any combo from the list", tutorial.descriptionText.text);
            Assert.Equal(new[] { "0" }, Inventory());
            Assert.Equal(200, GC.getCoins());
            Tap("Combo1");
            // The tutorial's next text appears only after a wait, so two seconds pass before it is
            // read.
            Seconds(2f);
            Assert.Equal("Click button to add combo for its price", tutorial.descriptionText.text);
            Tap("AddButton");
            Assert.Equal("Combo is added to your inventory", tutorial.descriptionText.text);
            // Combo 1 costs 100: the balance goes from 200 to 100.
            Assert.Equal(100, GC.getCoins());
            Assert.Equal(new[] { "0", "1" }, Inventory());
            // The free combo 0 refunds nothing.
            Tap("0/RemoveButton");
            Tap("Combo0");
            Seconds(2f);
            Tap("AddButton");
            // Re-adding the free combo 0 costs nothing.
            Assert.Equal(100, GC.getCoins());
            Tap("1/RemoveButton");
            // Removing combo 1 refunds its 100, and the header label follows.
            Assert.Equal(200, GC.getCoins());
            Assert.Equal("200", Live<HeaderMenuListener>().coinsLabel.text);
            // The tutorial is over, so the menu is back in its default state.
            Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Default, ComboSelectionMenuManager.state);
            Tap("Combo2");
            Tap("AddButton");
            Assert.Equal(100, GC.getCoins());
            Tap("BackButton");
            // Saved slot 1 holds combo 2 as JSON text, and slot 2 is empty.
            Assert.Contains("\"comboNumber\":2", GC.GetCombo(1));
            Assert.Equal("", GC.GetCombo(2));
            Launcher.Relaunch();
            OpenCombos();
            // After a relaunch the tutorial does not run again, and the inventory and coins are
            // the same.
            Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Default, ComboSelectionMenuManager.state);
            Assert.Equal(new[] { "0", "2" }, Inventory());
            Assert.Equal(100, GC.getCoins());
            // With every combo open and a slot left, buying the last one moves the selection back.
            GC.unlockItem("1_Level_10");
            // The relaunch makes the menu rebuild its locks after the unlock.
            Launcher.Relaunch();
            OpenCombos();
            Tap("Combo14");
            Tap("AddButton");
            Assert.Equal(new[] { "0", "2", "14" }, Inventory());
            // The displayed name is ComboNames[13] for Combo14, one below the combo's number.
            Assert.Equal(GC.ComboNames[13], Live<ComboSelectionMenuManager>().comboNameDisplayer.text);
            NoExceptions();
        }

        [Fact]
        public void AComboBelowItsPriceIsRefusedAndLockedCombosShowTheLevelThatOpensThem()
        {
            Frames(2);
            GC.updateCoins(50);
            OpenCombos();
            Tap("AddButton");
            // Add with only 50 coins changes neither the balance nor the inventory.
            Assert.Equal(50, GC.getCoins());
            Assert.Equal(new[] { "0" }, Inventory());
            Assert.Equal("50", Live<InsufficientAmountDialogListener>().neededCoinsLabel.text);
            Assert.Null(GameObject.Find("Combo2/ComboLock2"));
            // Combo2 has no lock, while Combo3's lock names the level that opens it.
            Assert.Equal("Complete Level 1", TextOf("Combo3/ComboLock3/Level"));
            NoExceptions();
        }

        [Fact]
        public void EntranceButtonsSetTheModeAndDoneKeepsItAndGoesBackToTheMainMenu()
        {
            Frames(2);
            Tap("EntranceButton");
            Frames(2);
            // Car is the mode when the menu first opens.
            Assert.Equal(GameConstants.EntranceModes.Car, GC.entranceMode);
            Tap("DanceButton");
            Assert.Equal(GameConstants.EntranceModes.Dance, GC.entranceMode);
            // The preview texture is named after the mode just tapped.
            Assert.Equal("Dance", Live<ChangeEntranceMenuTexture>().targetImage.texture.name);
            Tap("BikeButton");
            Tap("DoneButton");
            Frames(1);
            // Bike, the last mode tapped, is kept after Done.
            Assert.Equal(GameConstants.EntranceModes.Bike, GC.entranceMode);
            Assert.Equal("MainMenuScene", Engine.ActiveSceneName);
            Assert.Null(GameObject.Find("EntranceMenu"));
            Assert.NotNull(GameObject.Find("PlayButton"));
            NoExceptions();
        }

        [Fact]
        public void TheProfileShowsNameGymValuesAndWinsFromTheStoredValues()
        {
            Frames(2);
            // Stamina comes from this stored float. Strength and defence are not set here and show
            // 50.
            PlayerPrefs.SetFloat("PLAYER_STAMINA_VALUE", 64f);
            for (int i = 0; i < 4; i++) GC.recordAMatchComplete();
            // Four completed matches and three wins show as 75%.
            for (int i = 0; i < 3; i++) GC.recordAMatchWon();
            Tap("Header/ProfileButton");
            Commands.Type("NameField", "Hulk");
            Frames(2);
            var v = Live<SetupMyPlayerValues>();
            Assert.Equal(new[] { "Hulk", "50", "64", "50", "75%" },
                new[] { v.playerName.text, v.PlayerStrengthVal.text, v.PlayerStaminaVal.text, v.PlayerDefenceVal.text, v.percentageSliderLabel.text });
            NoExceptions();
        }

        [Fact]
        public void DailyChallengeCountsDownUntilADayHasPassedAndClaimingStoresTheNewDate()
        {
            Frames(2);
            var daily = Live<DailyRewardsScript>();
            // Right after the first launch the countdown is just under a day and the button is
            // disabled.
            Assert.StartsWith("Time : 23 : 59", daily.remainingTime.text);
            Assert.False(daily.dailyChallengeButton.GetComponent<Button>().enabled);
            string firstDate = PlayerPrefs.GetString("PlayDate");
            Assert.NotEmpty(firstDate);
            Launcher.Relaunch();
            Frames(2);
            // A relaunch keeps the first stored date and does not reset it.
            Assert.Equal(firstDate, PlayerPrefs.GetString("PlayDate"));
            // A date two days back makes the reward available. It is written with
            // DateTime.ToString and read back with DateTime.Parse in the same culture.
            PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-2).ToString());
            Launcher.Relaunch();
            Frames(2);
            daily = Live<DailyRewardsScript>();
            Assert.Equal("Reward Available", daily.remainingTime.text);
            Tap("ChallengeButton");
            Frames(1);
            Assert.StartsWith("Time : 23 : 59", daily.remainingTime.text);
            // Claiming stores the current time, within a minute.
            Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate")) < TimeSpan.FromMinutes(1));
            Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.name == "DailyBonus");
        }
    }
}
