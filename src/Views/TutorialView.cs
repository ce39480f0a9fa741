using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Views
{
    /// <summary>
    /// The NPC bubble of one tutorial, one line at a time. After the last line the tutorial is
    /// finished and the view hides; the shop's FinishShopDialog leads into FinishDialog. A
    /// tutorial with no lines shows no bubble.
    /// </summary>
    public class TutorialView : BaseUIView
    {
        public GameObject NpcBubble;
        public Text BubbleText;

        private string _tutorialName;
        private List<string> _tutorialTextList;
        private int _index;

        public void Init(string tutorialName)
        {
            _tutorialName = tutorialName;
            _tutorialTextList = UserService.GetTutorialTextList(tutorialName);
            _index = 0;
            ShowLine();
        }

        private void ShowLine()
        {
            NpcBubble.SetActive(_index < _tutorialTextList.Count);
            if (_index < _tutorialTextList.Count)
            {
                BubbleText.text = _tutorialTextList[_index];
            }
        }

        public void OnContinueButtonClick()
        {
            if (!NpcBubble.activeSelf)
            {
                return;
            }
            SoundManager.PlayButtonGeneral();
            _index++;
            ShowLine();
            if (_index >= _tutorialTextList.Count)
            {
                gameObject.SetActive(false);
                UserService.CheckFinishTutorial(_tutorialName);
                if (_tutorialName == "FinishShopDialog")
                {
                    UserService.CheckStartTutorial("FinishDialog");
                }
            }
        }
    }
}
