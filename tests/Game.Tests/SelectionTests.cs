using System;
using System.Linq;
using Host;
using MalbersAnimations.Selector;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SelectionTests : GameTest
    {
        static void Press(string button) => GameObject.Find(button).GetComponent<Button>().onClick.Invoke();
        static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

        void OpenCarousel()
        {
            Frames(2);
            Press("PlayersButton");
            Frames(1);
        }

        [Fact]
        public void TheGridStoresTheUnlockedPickShowsItsStatsAndTheMenuWrestlerShowsIt()
        {
            Frames(2);
            Tap("Main_Menu", "OpenMenu", "Player_Selection");
            Frames(1);
            Tap("PlayerSelectionMenuPrefab", "PrimaryPlayer", "1");
            Assert.Equal(3, GC.GetSelectedPlayer(0));
            Assert.Equal("55 %", TextOf("primaryStrengthText"));
            Assert.Equal("70 %", TextOf("primaryStaminaText"));
            Tap("PlayerSelectionMenuPrefab", "PrimaryPlayer", "2");
            Assert.Equal(3, GC.GetSelectedPlayer(0));
            Assert.NotNull(GameObject.Find("PrimaryBuyButton"));
            Press("NextButton");
            Frames(3);
            Assert.Equal(new[] { "Wrestler3" }, Live<SetupMyPlayerScript>().Players.Where(p => p.activeSelf).Select(p => p.name));
            NoExceptions();
        }

        [Fact]
        public void CarouselAndListRefuseAWrestlerAlreadyInTheTeamAndFillTheNextSlot()
        {
            OpenCarousel();
            var carousel = Live<PlayerSelectionManager>();
            var selector = Live<SelectorController>();
            selector.FocusedItemIndex = 1;
            Tap("PlayersMenu", "SelectedPlayer");
            Assert.Equal("Player Already Selected", carousel.txtAlreadySelected.text);
            Seconds(1.3f);
            Assert.Equal("", carousel.txtAlreadySelected.text);
            selector.FocusedItemIndex = 3;
            Tap("PlayersMenu", "UpdateGymValues");
            Assert.Equal(0.6f, carousel.staminaSlider.fillAmount, 3);
            Tap("PlayersMenu", "SelectedPlayer");
            Assert.Equal(new[] { 4, 2 }, new[] { GC.GetSelectedPlayer(0), GC.GetSelectedPlayer(1) });
            Assert.Equal("Avatar3", carousel.PlayersButton[0].transform.Find("Frame/Avatar").GetComponent<Image>().sprite.name);

            Press("TeamButton");
            Frames(1);
            Tap("TeamMenu", "SelectPlayer", "4");
            Tap("TeamMenu", "SelectPlayer", "5");
            Tap("TeamMenu", "SelectPlayer", "3");
            Assert.Equal(new[] { 3, 2 }, new[] { GC.GetSelectedPlayer(0), GC.GetSelectedPlayer(1) });
            NoExceptions();
        }

        [Fact]
        public void BuyingALockedWrestlerTakesItsPriceAndKeepsItUnlockedTooFewCoinsOpenTheDialog()
        {
            OpenCarousel();
            var selector = Live<SelectorController>();
            selector.FocusedItemIndex = 4;
            Tap("PlayersMenu", "UpdateGymValues");
            Assert.Equal("500", TextOf("Price"));
            Tap("PlayersMenu", "PurchaseItem");
            Assert.Equal("300", Live<InsufficientAmountDialogListener>().neededCoinsLabel.text);
            Tap("InsufficientAmountDialogue", "Watch_Video");
            Assert.Equal("No Video Available at this moment", Live<AlertDialogManager>().descriptionLabel.text);
            Assert.Equal(200, GC.getCoins());

            Tap("PlayersMenu", "AddTestCoins", "400");
            Tap("PlayersMenu", "PurchaseItem");
            Assert.Equal(100, GC.getCoins());
            Assert.True(GC.IsPlayerUnlocked(4));
            Assert.Null(GameObject.Find("Lock5"));
            Launcher.Relaunch();
            OpenCarousel();
            Assert.True(GC.IsPlayerUnlocked(4));
            Assert.Null(GameObject.Find("Lock5"));
            Assert.NotNull(GameObject.Find("Lock6"));
            NoExceptions();
        }

        [Fact]
        public void TheListShowsLocksByZeroBasedIndexAndBuysTheWrestlerLastClicked()
        {
            Frames(2);
            GC.updateCoins(700);
            Press("TeamButton");
            Frames(1);
            Assert.Null(GameObject.Find("TeamMenu/Scroll/Content/Wrestler2/Lock"));
            Assert.NotNull(GameObject.Find("TeamMenu/Scroll/Content/Wrestler3/Lock"));
            Tap("TeamMenu", "SelectPlayer", "5");
            Tap("TeamMenu", "PurchaseItem");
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
            Tap("PlayersMenu", "IAP_UnlockAllCharacters");
            Assert.False(GC.IsPlayerUnlocked(4));
            Assert.True(carousel.unlockAllButton.activeSelf);
            try
            {
                StoreController.TestPaid = true;
                Tap("PlayersMenu", "IAP_UnlockAllCharacters");
            }
            finally { StoreController.TestPaid = false; }
            Assert.All(Enumerable.Range(0, 12), i => Assert.True(GC.IsPlayerUnlocked(i)));
            Assert.False(carousel.unlockAllButton.activeSelf);
            Assert.True(AdConstants.shouldDisplayAds());
            // Reinstalled on the same device: a restore gives the purchase back.
            Application.Quit();
            System.IO.File.Delete(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
            Launcher.Boot();
            Frames(2);
            Tap("Main_Menu", "RestorePurchase");
            Assert.All(Enumerable.Range(0, 12), i => Assert.True(GC.IsPlayerUnlocked(i)));
            Assert.True(AdConstants.shouldDisplayAds());
            NoExceptions();
        }

        static string[] Inventory() => Live<ComboSelectionMenuManager>().inventoryItems.Select(i => i.name).ToArray();

        void OpenCombos()
        {
            Frames(2);
            Press("CombosButton");
            Frames(1);
        }

        [Fact]
        public void CombosFirstOpenRunsTheTutorialBuyingAndRemovingPayAndTheChoiceComesBack()
        {
            OpenCombos();
            var tutorial = Live<ComboTutorialManager>();
            Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Tutorial, ComboSelectionMenuManager.state);
            Assert.Equal("Select any combo from the list", tutorial.descriptionText.text);
            Assert.Equal(new[] { "0" }, Inventory());
            Assert.Equal(200, GC.getCoins());
            Press("Combo1");
            Seconds(2f);
            Assert.Equal("Click button to add combo for its price", tutorial.descriptionText.text);
            Press("AddButton");
            Assert.Equal("Combo is added to your inventory", tutorial.descriptionText.text);
            Assert.Equal(100, GC.getCoins());
            Assert.Equal(new[] { "0", "1" }, Inventory());
            Tap("1", "RemoveCombo");
            Assert.Equal(200, GC.getCoins());
            Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Default, ComboSelectionMenuManager.state);
            Press("Combo2");
            Press("AddButton");
            Assert.Equal(100, GC.getCoins());
            Press("BackButton");
            Assert.Contains("\"comboNumber\":2", GC.GetCombo(1));
            Assert.Equal("", GC.GetCombo(2));
            Launcher.Relaunch();
            OpenCombos();
            Assert.Equal(ComboSelectionMenuManager.ComboMenuStates.Default, ComboSelectionMenuManager.state);
            Assert.Equal(new[] { "0", "2" }, Inventory());
            Assert.Equal(100, GC.getCoins());
            NoExceptions();
        }

        [Fact]
        public void AComboBelowItsPriceIsRefusedAndLockedCombosShowTheLevelThatOpensThem()
        {
            Frames(2);
            GC.updateCoins(50);
            OpenCombos();
            Press("AddButton");
            Assert.Equal(50, GC.getCoins());
            Assert.Equal(new[] { "0" }, Inventory());
            Assert.NotNull(Live<InsufficientAmountDialogListener>());
            Assert.Null(GameObject.Find("Combo2/ComboLock2"));
            Assert.Equal("Complete Level 1", TextOf("Combo3/ComboLock3/Level"));
            NoExceptions();
        }

        [Fact]
        public void EntranceButtonsSetTheModeAndDoneLoadsTheMatch()
        {
            Frames(2);
            Press("EntranceButton");
            Frames(2);
            Assert.Equal(GameConstants.EntranceModes.Car, GC.entranceMode);
            Press("DanceButton");
            Assert.Equal(GameConstants.EntranceModes.Dance, GC.entranceMode);
            Assert.Equal("Dance", Live<ChangeEntranceMenuTexture>().targetImage.texture.name);
            Press("BikeButton");
            Assert.Equal(GameConstants.EntranceModes.Bike, GC.entranceMode);
            NoExceptions();
            Press("DoneButton");
            Frames(1);
            Assert.Equal("Wrestling_Match", Engine.ActiveSceneName);
        }

        [Fact]
        public void TheProfileShowsNameGymValuesAndWinsFromTheStoredValues()
        {
            Frames(2);
            PlayerPrefs.SetFloat("PLAYER_STAMINA_VALUE", 64f);
            for (int i = 0; i < 4; i++) GC.recordAMatchComplete();
            for (int i = 0; i < 3; i++) GC.recordAMatchWon();
            Tap("Header", "updateProfileButtonClicked");
            Commands.Type("NameField", "Hulk");
            Frames(1);
            Tap("PlayerProfileMenu", "OnShow");
            Tap("PlayerProfileMenu", "LoadGymValues");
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
            Assert.StartsWith("Time : 23 : 59", daily.remainingTime.text);
            Assert.False(daily.dailyChallengeButton.GetComponent<Button>().enabled);
            string firstDate = PlayerPrefs.GetString("PlayDate");
            Assert.NotEmpty(firstDate);
            Launcher.Relaunch();
            Frames(2);
            Assert.Equal(firstDate, PlayerPrefs.GetString("PlayDate"));
            PlayerPrefs.SetString("PlayDate", DateTime.Now.AddDays(-2).ToString());
            Launcher.Relaunch();
            Frames(2);
            daily = Live<DailyRewardsScript>();
            Assert.Equal("Reward Available", daily.remainingTime.text);
            Press("ChallengeButton");
            Frames(1);
            Assert.StartsWith("Time : 23 : 59", daily.remainingTime.text);
            Assert.True(DateTime.Now - DateTime.Parse(PlayerPrefs.GetString("PlayDate")) < TimeSpan.FromMinutes(1));
            Assert.Contains(UnityEngine.Analytics.Analytics.Events, e => e.name == "DailyBonus");
        }
    }
}
