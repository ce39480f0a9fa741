/*
 * Shows a panel whose only content is a description string, which Init writes straight into the
 * bound text field.
 */
using QUARENEX.Business;
using Melsatra;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
namespace QUARENEX.Views
{
    public class InfoPanelView : BasePanelView
    {
        public Text DescriptionText;

        public void Init(string description)
        {
            DescriptionText.text = description;
        }
    }
}
