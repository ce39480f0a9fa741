using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Tutorial
        [Preload]
        public List<TutorialText> TutorialTextList {
            get{
                if (_TutorialTextList == null)
                    _TutorialTextList = TutorialTextDao.GetAll().OrderBy(x=>x.TutorialTextId).ToList();

                return _TutorialTextList;
            }
        }
        private List<TutorialText> _TutorialTextList;

        /// <summary>
        /// The tutorial's lines in order, in the saved language.
        /// </summary>
        public List<string> GetTutorialTextList(string tutorialName)
        {
            return TutorialTextList.Where(x=>x.TutorialName == tutorialName).Select(x=>GetLanguageText(x.TextEN, x.TextZHTW, x.TextZHCN, x.TextFR, x.TextJP, x.TextKR, x.TextTH)).ToList();
        }

        /// <summary>
        /// Keyed by tutorial name, in tutorial order.
        /// </summary>
        [Preload]
        public Dictionary<string, UserTutorial> UserTutorialDict {
            get{
                if (_UserTutorialDict == null)
                    _UserTutorialDict = UserTutorialDao.GetAll().OrderBy(x=>x.Order).ToDictionary(x=>x.TutorialName);

                return _UserTutorialDict;
            }
        }
        private Dictionary<string, UserTutorial> _UserTutorialDict;

        /// <summary>
        /// Creates a not-started row (ActionType "") for every tutorial the player lacks; tutorials
        /// are the distinct TutorialName values of TutorialText, in the order of their first line.
        /// </summary>
        public void InitUserTutorial()
        {
            int order = 0;
            foreach (string tutorialName in TutorialTextList.Select(x=>x.TutorialName).Distinct())
            {
                order++;
                if (!UserTutorialDict.ContainsKey(tutorialName))
                {
                    UserTutorial userTutorial = new UserTutorial
                    {
                        TutorialName = tutorialName,
                        ActionType = string.Empty,
                        Order = order,
                    };

                    UserTutorialDao.Create(userTutorial);

                    UserTutorialDict.Add(tutorialName, userTutorial);
                }
            }
        }

        public bool HasTutorialActivated()
        {
            return UserTutorialDict.Values.Any(x=>x.ActionType == "Started");
        }

        /// <summary>
        /// True only while the tutorial runs (started, not yet finished), as ShopPanelView hides its
        /// NPC for it.
        /// </summary>
        public bool IsTutorialStarted(string tutorialName)
        {
            return UserTutorialDict.ContainsKey(tutorialName) && UserTutorialDict[tutorialName].ActionType == "Started";
        }

        public bool IsTutorialFinished(string tutorialName)
        {
            return UserTutorialDict.ContainsKey(tutorialName) && UserTutorialDict[tutorialName].ActionType == "Finished";
        }

        /// <summary>
        /// Starts a tutorial that was neither started nor finished.
        /// </summary>
        public void CheckStartTutorial(string tutorialName)
        {
            if (UserTutorialDict.ContainsKey(tutorialName) && string.IsNullOrEmpty(UserTutorialDict[tutorialName].ActionType))
            {
                UserTutorialDict[tutorialName].ActionType = "Started";
                UserTutorialDao.Save(UserTutorialDict[tutorialName]);
                TrackStats("tutorial_{0}_{1}", string.Empty, tutorialName, "start");
            }
        }

        /// <summary>
        /// Finishes a tutorial not yet finished, started or not: ShopMatchPanelView finishes
        /// PatternHintArrow, which nothing starts, on the first close of its guide.
        /// </summary>
        public void CheckFinishTutorial(string tutorialName)
        {
            if (UserTutorialDict.ContainsKey(tutorialName) && !IsTutorialFinished(tutorialName))
            {
                UserTutorialDict[tutorialName].ActionType = "Finished";
                UserTutorialDao.Save(UserTutorialDict[tutorialName]);
            }
        }
        #endregion
    }
}
