using System.Collections.Generic;
using System.Linq;
using QUARENEX.Models;
using QUARENEX.Business;
using UnityEngine;

namespace QUARENEX.Services
{
    public partial class UserService
    {
        #region Text
        [Preload]
        public Dictionary<string, UIText> UITextDict {
            get{
                if (_UITextDict == null)
                    _UITextDict = UITextDao.GetAll().ToDictionary(x=>x.UITextName);

                return _UITextDict;
            }
        }
        private Dictionary<string, UIText> _UITextDict;

        [Preload]
        public List<OtherText> OtherTextList {
            get{
                if (_OtherTextList == null)
                    _OtherTextList = OtherTextDao.GetAll().ToList();

                return _OtherTextList;
            }
        }
        private List<OtherText> _OtherTextList;

        /// <summary>
        /// A missing text returns its name, so string.Format callers still get a format string.
        /// </summary>
        public string GetUIText(string uiTextName)
        {
            if (!UITextDict.ContainsKey(uiTextName))
                return uiTextName;

            UIText text = UITextDict[uiTextName];
            return GetLanguageText(text.TextEN, text.TextZHTW, text.TextZHCN, text.TextFR, text.TextJP, text.TextKR, text.TextTH);
        }

        /// <summary>
        /// A missing text returns string.Empty.
        /// </summary>
        public string GetOtherText(string otherTextType, int referenceId)
        {
            OtherText text = OtherTextList.FirstOrDefault(x=>x.OtherTextType == otherTextType && x.ReferenceId == referenceId);
            if (text == null)
                return string.Empty;

            return GetLanguageText(text.TextEN, text.TextZHTW, text.TextZHCN, text.TextFR, text.TextJP, text.TextKR, text.TextTH);
        }

        /// <summary>
        /// Picks the column of the language saved in PlayerPrefs "language" (zhTW, zhCN, FR, JP, KR,
        /// TH); any other value, or an empty column, gives the English text.
        /// </summary>
        private string GetLanguageText(string textEN, string textZHTW, string textZHCN, string textFR, string textJP, string textKR, string textTH)
        {
            string text;
            switch (PlayerPrefs.GetString("language"))
            {
                case "zhTW": text = textZHTW; break;
                case "zhCN": text = textZHCN; break;
                case "FR": text = textFR; break;
                case "JP": text = textJP; break;
                case "KR": text = textKR; break;
                case "TH": text = textTH; break;
                default: text = textEN; break;
            }
            return string.IsNullOrEmpty(text) ? textEN ?? string.Empty : text;
        }
        #endregion
    }
}
