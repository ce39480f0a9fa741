/*
 * Runs one round of a tile-flipping gacha on a 5x5 board of ShopGachaTileView objects. Init
 * instantiates the tile, preview, progress and result views once, then deals a board.
 * GenerateNewBoard spends energy, draws a config and a bonus row, hides two ingredient shapes and
 * scatters currencies on the other tiles. The public Check methods each pay out one found item
 * through UserService and record it in _resultInfoList, while UpdateAttemptCount(false) takes a
 * step and can end the round. A round that ends with ingredients left offers one paid retry; after
 * that the results show, and the player can restart or leave from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;
using QUARENEX.Business;
using QUARENEX.Services;

namespace QUARENEX.Views
{
    /// <summary>
    /// The pattern gacha. A board hides two ingredients, each as a small shape of adjacent tiles,
    /// plus two bonus currencies and some coin tiles; every flip takes a step, and each board costs
    /// one energy.
    /// </summary>
    public class ShopGachaPanelView : BasePanelView
    {
        /// <summary>
        /// Tile i of the 25 sits at row i / 5 and column i % 5.
        /// </summary>
        private const int BOARD_SIZE = 5;
        private const int PATTERN_SIZE = 3;
        /// <summary>
        /// Each shape has this many cells, so two patterns make 6 ingredient tiles and 6 progress
        /// marks.
        /// </summary>
        private const int PATTERN_TILE_COUNT = 3;
        /// <summary>
        /// Covers every distinct entry a board can yield: two ingredients, two bonus currencies and
        /// one shared coin entry.
        /// </summary>
        private const int RESULT_COUNT = 5;

        /// <summary>
        /// The shapes an ingredient can take: three cells of a 3x3 box numbered row by row, that is
        /// a line or an L.
        /// </summary>
        private static readonly int[][] PatternShapes =
        {
            new[] { 0, 1, 2 }, new[] { 0, 3, 6 }, new[] { 0, 1, 3 }, new[] { 0, 1, 4 }, new[] { 0, 3, 4 }, new[] { 1, 3, 4 }
        };

        private UserShopGacha _userShopGacha;
        private int _shopGachaConfigId;
        private bool _inited;

        public LayoutGroup TileGrid;
        public GameObject TilePrefab;
        private List<ShopGachaTileView> _tileViewList;
        /// <summary>
        /// Board tiles for each placed pattern, in placement order; entries 0 and 1 match the first
        /// and second preview block and progress trio.
        /// </summary>
        private List<List<ShopGachaTileView>> _patternTileList = new List<List<ShopGachaTileView>>();

        public Text AttemptCountText;
        /// <summary>
        /// Ingredient tiles still hidden, 6 at the start of a board.
        /// </summary>
        private int _remainItemCount;
        private int _remainSteps;
        /// <summary>
        /// Set once this board's single retry has been bought.
        /// </summary>
        private bool _retried;

        /// <summary>
        /// Read when a board is dealt and kept for the whole round, so a buff that ends mid-round
        /// still doubles that board's payouts.
        /// </summary>
        private bool _doubleIngredientBuff;
        private bool _doubleShopGachaBonus;

        public GameObject PatternContainer;
        public LayoutGroup PatternGrid;
        public GameObject PatternPrefab;
        private List<ShopGachaPatternView> _patternViewList;

        public LayoutGroup ProgressGrid;
        public GameObject ProgressPrefab;
        private List<ShopGachaProgressView> _progressList;

        public GameObject RetryContainer;
        public Text RetryAttemptCountText;
        public Text RetryCostText;

        public GameObject ResultContainer;
        public Text ResultTitleText;
        public LayoutGroup ResultGrid;
        public GameObject ResultPrefab;
        private List<ShopGachaResultView> _resultList;
        /// <summary>
        /// Distinct found items in first-found order; entry i fills result view i.
        /// </summary>
        private List<GachaItemInfo> _resultInfoList = new List<GachaItemInfo>();
        /// <summary>
        /// One entry that sums all coin tiles of a board; it is recreated for each board.
        /// </summary>
        private GachaItemInfo _coinInfo;
        public Text NoItemFoundText;
        public GameObject ContinueContainer;
        public Text EnergyText;
        public GameObject CannotContinueContainer;
        public Text CannotContinueText;

        public GameObject GachaGuideContainer;

        public void Init(UserShopGacha userShopGacha)
        {
            if (!_inited)
            {
                // Created only on the first Init: 25 tiles, 18 preview cells (two 3x3 blocks), 6
                // progress marks and 5 result views.
                _tileViewList = CreateViews<ShopGachaTileView>(TilePrefab, TileGrid, BOARD_SIZE * BOARD_SIZE);
                _tileViewList.ForEach(x => x.Init());
                _patternViewList = CreateViews<ShopGachaPatternView>(PatternPrefab, PatternGrid, 2 * PATTERN_SIZE * PATTERN_SIZE);
                _progressList = CreateViews<ShopGachaProgressView>(ProgressPrefab, ProgressGrid, 2 * PATTERN_TILE_COUNT);
                _resultList = CreateViews<ShopGachaResultView>(ResultPrefab, ResultGrid, RESULT_COUNT);
                _inited = true;
            }
            _userShopGacha = userShopGacha;
            GenerateNewBoard();
            RefreshLanguage();
        }

        /// <summary>
        /// The ingredient row and the bonus row are each drawn by Weight among the rows of this
        /// gacha whose diner-level range holds the player's level.
        /// </summary>
        public void GenerateNewBoard()
        {
            // Spends one energy per board, so each restart spends again.
            UserService.UseShopGachaEnergy(_userShopGacha);
            // Ingredient payouts are doubled for this board while the buff with id 2 has time
            // left.
            _doubleIngredientBuff = UserService.GetUserBuff(2).RemainTime > 0;
            _doubleShopGachaBonus = UserService.HasDoubleShopGachaBonus();
            UpdateAttemptCount(true);

            _tileViewList.ForEach(x => x.ResetLayout(_userShopGacha.ShopGacha.EventId != 0));
            _resultInfoList.Clear();
            _resultList.ForEach(x => x.Init(null));

            var level = UserService.UserData.DinerLevel;
            var config = UserService.DrawByWeight(UserService.GetShopGachaConfigList(_userShopGacha.ShopGachaId)
                .Where(x => x.StartDinerLevel <= level && level <= x.EndDinerLevel).ToList(), x => x.Weight);
            _shopGachaConfigId = config.ShopGachaConfigId;
            // Cleared first because PlacePattern uses its Count to pick the preview block.
            _patternTileList.Clear();
            PlacePattern(UserService.GetIngredient(config.IngredientType1, config.IngredientRarity1), config.IngredientQuantity1);
            PlacePattern(UserService.GetIngredient(config.IngredientType2, config.IngredientRarity2), config.IngredientQuantity2);
            _remainItemCount = 2 * PATTERN_TILE_COUNT;

            var bonus = UserService.DrawByWeight(UserService.GetShopGachaBonusList(_userShopGacha.ShopGachaId)
                .Where(x => x.StartDinerLevel <= level && level <= x.EndDinerLevel).ToList(), x => x.Weight);
            // Tiles without an ingredient are shuffled by a random key. The first two get the
            // bonus currencies and the next BonusCoinCount get coins; Take stops early if fewer
            // tiles remain.
            var freeTileList = _tileViewList.Where(x => x.Ingredient == null).OrderBy(x => SecureRandom.value).ToList();
            freeTileList[0].UpdateShopGachaBonus(new GachaItemInfo() { CurrencyType = bonus.CurrencyType1, CurrencyAmount = bonus.CurrencyAmount1 });
            freeTileList[1].UpdateShopGachaBonus(new GachaItemInfo() { CurrencyType = bonus.CurrencyType2, CurrencyAmount = bonus.CurrencyAmount2 });
            foreach (var tileView in freeTileList.Skip(2).Take(bonus.BonusCoinCount))
            {
                tileView.UpdateBonusCoin(bonus.BonusCoinAmount);
            }
            _coinInfo = new GachaItemInfo() { CurrencyType = "Coin" };

            _progressList.ForEach(x => x.Init(true));
            RetryContainer.SetActive(false);
            ResultContainer.SetActive(false);
            PatternContainer.SetActive(true);
            UserService.CheckStartTutorial("PatternHintDialog");
        }

        /// <summary>
        /// Picks a shape, previews it in the next 3x3 block of pattern views, and puts it on free
        /// tiles at a random place on the board; each of its tiles holds the quantity.
        /// </summary>
        private void PlacePattern(Ingredient ingredient, int quantity)
        {
            // Only the position is redrawn below; the shape and its preview stay fixed.
            var shape = PatternShapes[SecureRandom.Range(0, PatternShapes.Length)];
            // The first pattern uses preview cells 0 to 8 and the second uses 9 to 17.
            var firstCell = _patternTileList.Count * PATTERN_SIZE * PATTERN_SIZE;
            for (int k = 0; k < PATTERN_SIZE * PATTERN_SIZE; ++k)
            {
                _patternViewList[firstCell + k].Init(shape.Contains(k) ? ingredient : null);
            }

            List<ShopGachaTileView> tileList;
            // Redraws the position while any chosen tile already has an Ingredient.
            do
            {
                // The bounds leave room for the shape: {0, 3, 6} ends on row 6 / 3 = 2, so the row
                // bound is 5 - 2 = 3; {0, 1, 4} reaches column 1, so its column bound is 4.
                var row = SecureRandom.Range(0, BOARD_SIZE - shape.Max() / PATTERN_SIZE);
                var col = SecureRandom.Range(0, BOARD_SIZE - shape.Max(k => k % PATTERN_SIZE));
                // Box cell k lands on tile (row + k / 3) * 5 + col + k % 3, so {0, 1, 4} at row 1,
                // column 2 covers tiles 7, 8 and 13.
                tileList = shape.Select(k => _tileViewList[(row + k / PATTERN_SIZE) * BOARD_SIZE + col + k % PATTERN_SIZE]).ToList();
            }
            while (tileList.Any(x => x.Ingredient != null));

            foreach (var tileView in tileList)
            {
                tileView.UpdateIngredientInfo(ingredient, quantity);
            }
            // Appended last so that its index matches its preview block.
            _patternTileList.Add(tileList);
        }

        public bool HasAttemptCountAndItem()
        {
            return _remainSteps > 0 && _remainItemCount > 0;
        }

        /// <summary>
        /// Without reset a flip takes one step; the round ends when every ingredient tile is found
        /// or no step is left.
        /// </summary>
        public void UpdateAttemptCount(bool reset)
        {
            if (reset)
            {
                _retried = false;
                _remainSteps = UserService.GetShopGachaStep(_userShopGacha);
            }
            else
            {
                --_remainSteps;
                // Starts the add-step tutorial at exactly 2 steps left while ingredients are still
                // hidden.
                if (_remainSteps == 2 && _remainItemCount > 0)
                {
                    UserService.CheckStartTutorial("AddStepDialog");
                }
            }
            AttemptCountText.text = _remainSteps.ToString();

            // A reset never ends the round. Example: with 1 step and 2 ingredients left and no
            // retry yet, steps reach 0 and the retry offer shows; once a retry has been bought,
            // the next run-out goes straight to the results.
            if (!reset && (_remainItemCount == 0 || _remainSteps == 0))
            {
                if (_remainItemCount > 0 && !_retried)
                {
                    ShowRetry();
                }
                else
                {
                    StartCoroutine(ShowResultAnimation());
                }
            }
        }

        public void CheckUnlockIngredient(Ingredient ingredient, int quantity)
        {
            // The buff doubles the payout but not the entry: three tiles of quantity 3 earn 18
            // while the entry records 9, and the result view later gets the buff flag.
            UserService.EarnIngredient(ingredient.IngredientId, _doubleIngredientBuff ? quantity * 2 : quantity);
            UserService.DiscoverIngredient(ingredient.IngredientId);

            // Tiles whose Ingredient compares equal share one entry.
            AddResult(_resultInfoList.FirstOrDefault(x => x.Ingredient == ingredient) ?? new GachaItemInfo() { Ingredient = ingredient }).IngredientQuantity += quantity;
            --_remainItemCount;

            // Pattern i owns progress views i*3 to i*3+2, marked as many as its shown tiles.
            for (int i = 0; i < _progressList.Count; ++i)
            {
                // For example, with two of pattern 1's tiles shown, views 3 and 4 are marked and
                // view 5 is not.
                _progressList[i].UpdateProgress(i % PATTERN_TILE_COUNT < _patternTileList[i / PATTERN_TILE_COUNT].Count(x => x.Shown));
            }
        }

        public void CheckUnlockShopGachaBonus(GachaItemInfo bonusItem)
        {
            // Each bonus tile carries its own info object, so each one gets its own entry.
            UserService.EarnCurrency(bonusItem.CurrencyType, _doubleShopGachaBonus ? bonusItem.CurrencyAmount * 2 : bonusItem.CurrencyAmount);
            AddResult(bonusItem);
        }

        public void CheckUpdateBonusCoin(int amount)
        {
            // Coins are never doubled, and all coin tiles add to the single _coinInfo entry.
            UserService.EarnCurrency("Coin", amount);
            _coinInfo.CurrencyAmount += amount;
            AddResult(_coinInfo);
        }

        /// <summary>
        /// Hints the tiles of the flipped tile's shape that share a side with it.
        /// </summary>
        public void CheckShowHintAfterFlip(ShopGachaTileView tileView)
        {
            var i = _tileViewList.IndexOf(tileView);
            // First throws when the tile belongs to no pattern, so only ingredient tiles may be
            // passed.
            foreach (var patternTile in _patternTileList.First(x => x.Contains(tileView)))
            {
                var k = _tileViewList.IndexOf(patternTile);
                // A distance of 1 means a shared side: from tile 7, tile 12 scores 1 + 0 and is
                // hinted, tile 13 scores 1 + 1, and the tile itself scores 0.
                if (Math.Abs(i / BOARD_SIZE - k / BOARD_SIZE) + Math.Abs(i % BOARD_SIZE - k % BOARD_SIZE) == 1)
                {
                    patternTile.CheckShowHint();
                }
            }
        }

        private GachaItemInfo AddResult(GachaItemInfo info)
        {
            // Adds the entry only once, keeping first-found order, and returns it so the caller
            // can update it.
            if (!_resultInfoList.Contains(info))
            {
                _resultInfoList.Add(info);
            }
            return info;
        }

        private List<T> CreateViews<T>(GameObject prefab, LayoutGroup grid, int count) where T : Component
        {
            // GetComponent returns null when the prefab has no T.
            return Enumerable.Range(0, count).Select(i => Instantiate(prefab, grid.transform).GetComponent<T>()).ToList();
        }

        private void ShowRetry()
        {
            RetryContainer.SetActive(true);
            RetryAttemptCountText.text = string.Format(UserService.GetUIText("ShopGachaPanelText4"), _userShopGacha.ShopGacha.RetryStep);
            RetryCostText.text = _userShopGacha.ShopGacha.RetryCurrencyAmount.ToString();
        }

        public void OnRetryButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            var shopGacha = _userShopGacha.ShopGacha;
            // The callback sets _retried, so the next run-out shows the results. It updates the
            // text itself, so no step is taken and no end check runs.
            ViewManager.CheckCanSpendCurrency(shopGacha.RetryCurrencyType, shopGacha.RetryCurrencyAmount, () =>
            {
                UserService.SpendCurrency(shopGacha.RetryCurrencyType, shopGacha.RetryCurrencyAmount);
                _retried = true;
                _remainSteps += shopGacha.RetryStep;
                AttemptCountText.text = _remainSteps.ToString();
                RetryContainer.SetActive(false);
            });
        }

        public void OnCloseRetryButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            RetryContainer.SetActive(false);
            StartCoroutine(ShowResultAnimation());
        }

        /// <summary>
        /// A round that ends with ingredients left shows the unfound tiles before the results.
        /// </summary>
        private IEnumerator ShowResultAnimation()
        {
            // With ingredients left, the hidden tiles are revealed and the wait is 1.5 seconds of
            // real time, unaffected by Time.timeScale; a cleared board waits 1 second.
            if (_remainItemCount > 0)
            {
                foreach (var tileView in _tileViewList.Where(x => !x.Shown))
                {
                    tileView.PlayShowAnimation();
                }
                yield return new WaitForSecondsRealtime(1.5f);
            }
            else
            {
                yield return new WaitForSecondsRealtime(1f);
            }
            ResultContainer.SetActive(true);
            UpdateResultContainer();

            UserService.CheckFinishTutorial("AddStepDialog");
            UserService.CheckStartTutorial("FinishShopDialog");
            // The stat key differs after a bought retry; the values passed are the number of
            // distinct ingredient entries found, 0 to 2, and the drawn config id.
            UserService.TrackStats(_retried ? "shopgacha_gem_{0}" : "shopgacha_{0}",
                _resultInfoList.Count(x => x.Ingredient != null).ToString(), _shopGachaConfigId.ToString(), string.Empty);
        }

        public void UpdateResultContainer()
        {
            for (int i = 0; i < _resultInfoList.Count; ++i)
            {
                var result = _resultInfoList[i];
                // Ingredient entries take the ingredient buff flag, the coin entry is never
                // doubled, and other currencies take the bonus flag.
                _resultList[i].Init(result, result.Ingredient != null ? _doubleIngredientBuff : result != _coinInfo && _doubleShopGachaBonus);
            }

            var found = _resultInfoList.Count > 0;
            ResultTitleText.text = UserService.GetUIText(found ? "ShopGachaPanelText5" : "ShopGachaPanelText6");
            ResultGrid.gameObject.SetActive(found);
            NoItemFoundText.gameObject.SetActive(!found);

            EnergyText.text = _userShopGacha.Energy.ToString() + "/" + _userShopGacha.MaxEnergy.ToString();
            // Continuing needs room for ingredients and at least 1 energy; when both fail, the
            // full-ingredient text is the one shown.
            var canContinue = UserService.CanEarnIngredient() && _userShopGacha.Energy > 0;
            ContinueContainer.SetActive(canContinue);
            CannotContinueContainer.SetActive(!canContinue);
            if (!canContinue)
            {
                CannotContinueText.text = UserService.GetUIText(!UserService.CanEarnIngredient() ? "ShopGachaPanelText10" : "ShopGachaPanelText11");
            }
        }

        public override void Close()
        {
            // Also closes the shop panel before checking the PreChallengeDialog tutorial.
            base.Close();
            ViewManager.ShopPanelView.Close();
            UserService.CheckStartTutorial("PreChallengeDialog");
        }

        /// <summary>
        /// The result buttons wait while a tutorial bubble runs.
        /// </summary>
        public void OnConfirmResultButtonClick()
        {
            if (!UserService.HasTutorialActivated())
            {
                SoundManager.PlayButtonGeneral();
                // Close runs as the overlay callback, after the map has switched to Kitchen while
                // the screen is covered.
                ViewManager.GameOverlayView.ShowSwitchSceneOverlay(Close, "Kitchen", false);
            }
        }

        public void OnRestartButtonClick()
        {
            if (!UserService.HasTutorialActivated())
            {
                SoundManager.PlayButtonGeneral();
                // Spends one more energy; the Continue container only shows while energy is above
                // 0.
                GenerateNewBoard();
            }
        }

        public void OnCloseGachaGuideButtonClick()
        {
            SoundManager.PlayButtonClose();
            GachaGuideContainer.SetActive(false);
        }

        public void OnClosePatternContainerClick()
        {
            SoundManager.PlayButtonClose();
            PatternContainer.SetActive(false);
        }
    }
}
