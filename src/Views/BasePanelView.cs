namespace QUARENEX.Views
{
    /// <summary>
    /// A panel is shown by activating its object; panels shown with the flag are kept in
    /// ViewManager's display list, which the back key reads.
    /// </summary>
    public class BasePanelView : BaseUIView
    {
        public void Show(bool addToDisplayPanelList = true)
        {
            gameObject.SetActive(true);
            if (addToDisplayPanelList)
            {
                ViewManager.AddToDisplayPanelList(this);
            }
        }

        public virtual void Close()
        {
            gameObject.SetActive(false);
            ViewManager.RemoveFromDisplayPanelList(this);
        }

        public virtual void OnCloseButtonClick()
        {
            SoundManager.PlayButtonClose();
            Close();
        }

        public bool IsShowing()
        {
            return gameObject.activeSelf;
        }

        protected void InvokeCommitDatabase()
        {
            UserService.CommitUnitOfWork();
            UserService.CommitDatabase();
        }
    }
}
