/*
 * Gives each view the service and managers it needs, plus a list of subscriptions to end together.
 * Derived views register disposables with AddDisposable while they are live and call
 * ClearDisposables when they close.
 */
using System;
using System.Collections.Generic;
using Melsatra;
using UnityEngine;
using QUARENEX.Managers;
using QUARENEX.Services;

namespace QUARENEX.Views
{
    /// <summary>
    /// Base of every view: the services resolved through SC on first use and cached, and the
    /// subscriptions the view holds until ClearDisposables.
    /// </summary>
    public class BaseUIView : MonoBehaviour
    {
        /// <summary>
        /// Each reference stays null until its property is first read, then holds the resolved
        /// instance.
        /// </summary>
        private UserService _UserService;
        private ViewManager _ViewManager;
        private SoundManager _SoundManager;
        /// <summary>
        /// Readonly, so the same list is reused across clear cycles.
        /// </summary>
        private readonly List<IDisposable> _disposableList = new List<IDisposable>();

        protected UserService UserService
        {
            get
            {
                if (_UserService == null)
                {
                    _UserService = SC.Resolve<UserService>();
                }
                return _UserService;
            }
        }

        protected ViewManager ViewManager
        {
            get
            {
                if (_ViewManager == null)
                {
                    _ViewManager = SC.Resolve<ViewManager>();
                }
                return _ViewManager;
            }
        }

        public SoundManager SoundManager
        {
            get
            {
                if (_SoundManager == null)
                {
                    _SoundManager = SC.Resolve<SoundManager>();
                }
                return _SoundManager;
            }
        }

        /// <summary>
        /// Empty by default; views that show localized text override it and call it at the end of
        /// Init.
        /// </summary>
        public virtual void RefreshLanguage()
        {
        }

        protected void AddDisposable(IDisposable disposable)
        {
            _disposableList.Add(disposable);
        }

        /// <summary>
        /// Disposes the subscriptions in the order they were added, then empties the list. A second
        /// call disposes nothing until new subscriptions are added.
        /// </summary>
        public void ClearDisposables()
        {
            foreach (var disposable in _disposableList)
            {
                disposable.Dispose();
            }
            _disposableList.Clear();
        }
    }
}
