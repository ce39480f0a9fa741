/*
 * Runs the game from a console. Start turns command-line options into engine settings, loads the
 * scene and runs three seconds of frames. Main prints the screen, then loops over typed lines.
 * Execute turns each line into a wait, a back key press or a method call found by reflection, runs
 * three more seconds and returns the Screen text. Screen keeps two counters so links and analytics
 * events print only once. On "quit" or end of input the root's OnApplicationQuit commits the save.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using QUARENEX.Controllers;
using QUARENEX.Scene;
using QUARENEX.Services;
using QUARENEX.Views;
using UnityEngine;
using UnityEngine.UI;

namespace QUARENEX.Play
{
    /// <summary>
    /// The host's part that Unity would do: loads the scene, runs frames, takes typed lines and
    /// prints what the screen shows.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The live root: ResetGame builds the scene again with a new one.
        /// </summary>
        private static ProjectRoot Root
        {
            // Looked up by name on every read, so a scene rebuilt by ResetGame is found instead of
            // the object it replaced.
            get { return GameObject.Find("ProjectRoot").GetComponent<ProjectRoot>(); }
        }

        /// <summary>
        /// Screen skips this many events, then stores the list's count, so each event prints once
        /// as long as the list only grows.
        /// </summary>
        private static int _eventsShown;
        /// <summary>
        /// Same scheme as _eventsShown, for Application.OpenedUrls.
        /// </summary>
        private static int _urlsShown;

        public static int Main(string[] args)
        {
            Start(args);
            Console.WriteLine(Screen());
            string line;
            // Stops on end of input (ReadLine gives null) or on a line that trims to "quit"; that
            // line is not echoed or run.
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                Console.WriteLine(Execute(line));
            }
            // Commits the save through ProjectRoot before exiting.
            Root.OnApplicationQuit();
            return 0;
        }

        /// <summary>
        /// Reads --data, --event, --language and --debug, loads the scene and runs frames until the
        /// game has started.
        /// </summary>
        public static ProjectRoot Start(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                // An argument takes the next one as its value unless it is the last or the next
                // starts with "--"; then the value is "true". Example: ["--debug", "--event", "5"]
                // gives --debug=true and --event=5. If a key repeats, the last value wins.
                options[args[i]] = i + 1 < args.Length && !args[i + 1].StartsWith("--") ? args[++i] : "true";
            }
            // A relative --data path is resolved against the current directory; the default folder
            // is "save".
            Application.persistentDataPath = Path.GetFullPath(options.GetValueOrDefault("--data", "save"));
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            // A non-numeric --event makes int.Parse throw before the scene loads.
            ServerEventService.RunningEventId = int.Parse(options.GetValueOrDefault("--event", "0"));
            // Only presence counts, so "--debug false" still turns debug on.
            Debug.isDebugBuild = options.ContainsKey("--debug");
            if (options.ContainsKey("--language"))
            {
                // Stored before GameScene.Load, so it is already set when the scene starts.
                PlayerPrefs.SetString("language", options["--language"]);
            }
            GameScene.Load();
            Engine.Run(3f);
            // Read after the frames, so it is the root the loaded scene created.
            return Root;
        }

        /// <summary>
        /// Runs one typed line, then 3 seconds of frames, and returns the screen.
        /// </summary>
        public static string Execute(string line)
        {
            // Splits on single spaces and drops empty entries, so "  wait   2 " becomes ["wait",
            // "2"]; an argument cannot contain a space.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // An empty line or "screen" does nothing here but still runs the three seconds
                // below.
                if (words.Length == 0 || words[0] == "screen")
                {
                }
                else if (words[0] == "wait")
                {
                    // InvariantCulture makes "1.5" parse in any locale. "wait 2" advances 2 + 3 =
                    // 5 seconds. Without a number, words[1] throws and the error is reported.
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                }
                else if (words[0] == "back")
                {
                    // ProjectRoot.Update sees the key on a following frame and forwards it to
                    // ViewManager.OnBackButtonClick.
                    Input.PressKey(KeyCode.Escape);
                }
                else
                {
                    // Any other first word is read as "Target.Method", and the remaining words are
                    // its arguments.
                    Call(words[0], words.Skip(1).ToArray());
                }
                Engine.Run(3f);
            }
            catch (Exception e)
            {
                // Invoke wraps what the called method throws in TargetInvocationException; one
                // level is unwrapped so the real error type and message are shown.
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                // After a failure the three seconds of frames are skipped, but the screen is still
                // returned so the resulting state is visible.
                return "error: " + inner.GetType().Name + ": " + inner.Message + "\n" + Screen();
            }
            return Screen();
        }

        private static void Call(string targetAndMethod, string[] args)
        {
            // With no dot, dot is -1 and Substring throws, which Execute reports.
            // "ViewManager.OnBackButtonClick" splits into target "ViewManager" and method
            // "OnBackButtonClick".
            int dot = targetAndMethod.LastIndexOf('.');
            object target = Target(targetAndMethod.Substring(0, dot));
            string methodName = targetAndMethod.Substring(dot + 1);
            // Takes the first public method with that name whose extra parameters are all
            // optional; argument types are not checked, so with overloads the order from
            // GetMethods decides.
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length >= args.Length && x.GetParameters().Skip(args.Length).All(p => p.IsOptional));
            if (method == null)
            {
                throw new MissingMethodException(target.GetType().Name, methodName);
            }
            ParameterInfo[] parameters = method.GetParameters();
            // Each word is converted to its parameter's type, e.g. "2.5" to a float or "true" to a
            // bool. A type that Convert.ChangeType cannot produce throws. Parameters with no word
            // get their declared default.
            object[] values = parameters.Select((p, i) => i < args.Length ? Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture) : p.DefaultValue).ToArray();
            method.Invoke(target, values);
        }

        private static object Target(string name)
        {
            if (name == "ViewManager")
            {
                return Root.ViewManager;
            }
            // "Name[n]" selects the n-th live component whose runtime type name is Name, counting
            // from 0 in GetComponentsInChildren order; "HUDView[0]" is the first HUDView. An index
            // that is too large throws.
            int bracket = name.IndexOf('[');
            if (bracket >= 0)
            {
                string typeName = name.Substring(0, bracket);
                int index = int.Parse(name.Substring(bracket + 1).TrimEnd(']'));
                return Live<Component>().Where(x => x.GetType().Name == typeName).ElementAt(index);
            }
            // Any other name must be a public field of ViewManager. If that field holds null, Call
            // throws when it reads the target's type.
            FieldInfo field = Root.ViewManager.GetType().GetField(name);
            if (field == null)
            {
                throw new ArgumentException("no target " + name);
            }
            return field.GetValue(Root.ViewManager);
        }

        private static IEnumerable<T> Live<T>() where T : Component
        {
            return Root.GetComponentsInChildren<T>();
        }

        /// <summary>
        /// Each active panel with its active texts, then the links opened, the music and the
        /// analytics events sent since the last screen.
        /// </summary>
        public static string Screen()
        {
            List<string> lines = new List<string>();
            // Only panels, the HUD and the tutorial list print. A view nested in another prints
            // twice: its texts also appear under the outer view.
            foreach (BaseUIView view in Live<BaseUIView>().Where(x => x is BasePanelView || x is HUDView || x is TutorialListView))
            {
                lines.Add("[" + view.GetType().Name + "]");
                foreach (Text text in view.GetComponentsInChildren<Text>().Where(x => !string.IsNullOrEmpty(x.text)))
                {
                    // Line breaks become " / " so each text stays on one output line; "Level\n5"
                    // prints as "Level / 5".
                    lines.Add("  " + text.name + ": " + text.text.Replace("\n", " / "));
                }
            }
            foreach (string url in Application.OpenedUrls.Skip(_urlsShown))
            {
                lines.Add("link: " + url);
            }
            _urlsShown = Application.OpenedUrls.Count;
            // Music prints on every screen, changed or not.
            lines.Add("music: " + AudioSource.CurrentMusic);
            foreach (KeyValuePair<string, string> trackedEvent in TenjinService.Events.Skip(_eventsShown))
            {
                lines.Add("event: " + trackedEvent.Key + " " + trackedEvent.Value);
            }
            _eventsShown = TenjinService.Events.Count;
            return string.Join("\n", lines);
        }
    }
}
