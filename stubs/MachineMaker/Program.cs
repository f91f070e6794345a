// Stand-in for the engine player that runs Assembly-CSharp's scripts as MachineMaker.exe (the Unity runtime and the app's scene are not in
// the repo). It plays the engine's part only: it builds the scene objects the scripts look up, adds the app's own components
// (AddComponent sends Awake), calls Start, and runs frames (Update, then the continuations the scripts' async methods posted).
// Usage: MachineMaker.exe [seconds] [#FILENAME <args file>]; with seconds, the app's pipe API server is served that long.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context;
using UnityEngine;

namespace MachineMaker
{
    // The engine's main-thread context: continuations run in the next frame, and an exception that ends an async message
    // (async void Awake/Start) is logged, as the engine logs it, instead of ending the process.
    sealed class MainThreadContext : SynchronizationContext
    {
        private readonly Queue<(SendOrPostCallback, object)> m_Posted = new Queue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state) { lock (m_Posted) m_Posted.Enqueue((d, state)); }

        public void RunPosted()
        {
            (SendOrPostCallback, object)[] now;
            lock (m_Posted) { now = m_Posted.ToArray(); m_Posted.Clear(); }
            foreach (var (d, state) in now)
            {
                try { d(state); }
                catch (Exception e) { Program.LogOnce(e); }
            }
        }
    }

    static class Program
    {
        static readonly MainThreadContext Context = new MainThreadContext();
        static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        static readonly HashSet<string> Logged = new HashSet<string>();

        // The engine logs an exception that ends a message; one that repeats every frame is logged here once.
        internal static void LogOnce(Exception e)
        {
            if (Logged.Add(e.ToString())) Debug.LogException(e);
        }

        static int Main(string[] args)
        {
            int serveSeconds = args.Select(a => int.TryParse(a, out int s) ? s : 0).FirstOrDefault(s => s > 0);
            // The player's data folder stands beside its executable; the app changes the working folder to its parent.
            Application.dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MachineMaker_Data");
            Directory.CreateDirectory(Application.dataPath);
            SynchronizationContext.SetSynchronizationContext(Context);

            // The scene: the main canvas with the loading panel, the dispatcher, the main scene with its camera, the toolbar.
            var canvas = new GameObject("Canvas", typeof(RectTransform));
            canvas.AddComponent<Canvas>();
            var loading = Child("LoadingImage", canvas);
            var progress = Child("InfiniteProgressBar", loading);
            Add<ThreadDispatcher>(new GameObject("ThreadDispatcher"));
            var mainScene = new GameObject("MainScene");
            var camera = Child("Main Camera", Child("CameraPivot", mainScene));
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Add<CameraOrbit>(camera);
            var loadingPanel = Add<LoadingImagePanel>(loading);
            loadingPanel.InfiniteProgressBar = Add<InfiniteProgressBar>(progress);
            Add<MainSceneController>(mainScene);
            var toolBar = Add<ToolBarPanel>(Child("ToolBar", canvas));
            foreach (var b in Behaviours.ToList()) Send(b, "Start");
            Frames(10);
            Console.WriteLine("[host] ToolBarPanel.Awake reached OnFirstRun: " + !ApplicationContext.IsFirstRun);
            Console.WriteLine("[host] UI blocked: " + loading.activeSelf + " (" + loadingPanel.InfiniteProgressBar.Status + ")");

            if (ApplicationContext.IsFirstRun)
            {
                // Awake ends at the main-scene lookup (the scene object's name is a hidden constant); the example takes its
                // next step, the first-run start-up with the licence check, as Awake would.
                Console.WriteLine("[host] OnFirstRun");
                bool answered = false;
                ApplicationContext.LoadLicenseConfigurationCallback += config =>
                {
                    answered = true;
                    Console.WriteLine("[host] licence configuration: " + (config == null ? "none" : config.ToString()));
                };
                ApplicationContext.OnFirstRun();
                for (int i = 0; i < 500 && !answered; i++) Frames(1);
            }
            Console.WriteLine("[host] args: LicId=" + ApplicationContext.LicId + " LCID=" + ApplicationContext.PrefferedLanguage + " schema=" + ApplicationContext.PrefferedSchema);
            Console.WriteLine("[host] licence valid: " + ApplicationContext.IsValidLicense + "; UI blocked: " + loading.activeSelf);

            if (serveSeconds > 0)
            {
                // Behind the licence check: the app's pipe API server end, as MainSceneController.OnStart opens it.
                ApplicationContext.OnImportGeometries += path => Console.WriteLine("[host] ImportGeometries request: " + path);
                ApplicationContext.OpenPipeAPIServerStream();
                Console.WriteLine("[host] serving " + PublicConstants.PipeServerName + " for " + serveSeconds + " s");
                var end = DateTime.UtcNow.AddSeconds(serveSeconds);
                while (DateTime.UtcNow < end) Frames(1);
                // At quit the engine disables the toolbar, which releases the server.
                Send(toolBar, "OnDisable");
            }
            return 0;
        }

        static GameObject Child(string name, GameObject parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent.transform);
            return go;
        }

        static T Add<T>(GameObject go) where T : MonoBehaviour
        {
            T b = null;
            try { b = go.AddComponent<T>(); }
            catch (Exception e) { LogOnce(e.InnerException ?? e); b = go.GetComponent<T>(); }
            Behaviours.Add(b);
            return b;
        }

        static void Send(MonoBehaviour b, string message)
        {
            try { b.SendMessage(message); }
            catch (Exception e) { LogOnce(e.InnerException ?? e); }
        }

        static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                foreach (var b in Behaviours.ToList()) Send(b, "Update");
                Context.RunPosted();
                Time.frameCount++;
                Thread.Sleep(10);
            }
        }
    }
}
