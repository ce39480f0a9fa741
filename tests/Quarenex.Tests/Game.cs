using System;
using System.IO;
using System.Linq;
using Melsatra;
using QUARENEX.Controllers;
using QUARENEX.Managers;
using QUARENEX.Play;
using QUARENEX.Services;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QUARENEX.Tests
{
    /// <summary>
    /// A game started the way the host starts it, on a new save folder that is deleted at the end.
    /// </summary>
    public sealed class Game : IDisposable
    {
        public readonly string Folder;

        public Game(params string[] options)
        {
            Folder = Path.Combine(Path.GetTempPath(), "quarenex-" + Guid.NewGuid().ToString("N"));
            Debug.Logs.Clear();
            Restart(options);
        }

        public ProjectRoot Root { get { return GameObject.Find("ProjectRoot").GetComponent<ProjectRoot>(); } }
        public ViewManager View { get { return Root.ViewManager; } }
        public UserService User { get { return SC.Resolve<UserService>(); } }

        /// <summary>
        /// Starts the game again on the same save, as a second launch does.
        /// </summary>
        public void Restart(params string[] options)
        {
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection?.Close();
            Program.Start(new[] { "--data", Folder }.Concat(options).ToArray());
        }

        public void Run(float seconds = 3f)
        {
            Engine.Run(seconds);
        }

        public void Dispose()
        {
            Assert.DoesNotContain(Debug.Logs, x => x.StartsWith("Exception"));
            Melsatra.Data.IDataAccessObjectExtensionMethods.Connection?.Close();
            Directory.Delete(Folder, true);
        }
    }
}
