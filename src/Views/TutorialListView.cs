using System.Linq;

namespace QUARENEX.Views
{
    /// <summary>
    /// Shows the tutorial the save has started, if any. Each frame it checks whether the started
    /// tutorial changed (started or finished elsewhere) and shows the new one.
    /// </summary>
    public class TutorialListView : BaseUIView
    {
        public TutorialView TutorialView;

        private string _tutorialName;

        public void Init()
        {
            _tutorialName = GetStartedTutorialName();
            TutorialView.gameObject.SetActive(_tutorialName != null);
            if (_tutorialName != null)
            {
                TutorialView.Init(_tutorialName);
            }
        }

        private void Update()
        {
            if (GetStartedTutorialName() != _tutorialName)
            {
                Init();
            }
        }

        private string GetStartedTutorialName()
        {
            var userTutorial = UserService.UserTutorialDict.Values.FirstOrDefault(x => x.ActionType == "Started");
            return userTutorial == null ? null : userTutorial.TutorialName;
        }
    }
}
