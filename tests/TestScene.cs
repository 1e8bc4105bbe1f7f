using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Framework;
using Framework.Common;
using Framework.Console;
using Framework.Mvvm;
using Framework.Ticker;
using Game.InitialLoader;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh scene, registry and ticker for each test; bindings as a scene file would hold them;
    /// the game server in-process on a free loopback port.
    /// </summary>
    public abstract class TestScene : IDisposable
    {
        private GameServer.Server _server;
        protected string DataFolder;

        protected TestScene()
        {
            Host.Reset();
            foreach (var type in new[] { typeof(Locator), typeof(TickerController), typeof(GameConsole) })
                foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                {
                    (field.GetValue(null) as IList)?.Clear();
                    (field.GetValue(null) as IDictionary)?.Clear();
                }
        }

        public void Dispose()
        {
            Host.Reset();
            _server?.Stop();
        }

        /// <summary>
        /// Starts the game server on a copy of its data and points the game's Settings at it.
        /// </summary>
        protected void StartServer()
        {
            DataFolder = Directory.CreateTempSubdirectory().FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
                File.Copy(file, Path.Combine(DataFolder, Path.GetFileName(file)));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
            listener.Stop();
            _server = new GameServer.Server(url, DataFolder);
            _server.Start();
            Resources.Load<Settings>("Settings").ServerUrl = url;
        }

        /// <summary>
        /// The first scene's object, as the example builds it; Login and Lobby pages not registered yet are
        /// registered empty.
        /// </summary>
        protected static GameObject StartGame()
        {
            foreach (var page in new[] { "pages/Login.prefab", "pages/Lobby.prefab" })
                if (Resources.Load<GameObject>(page) == null)
                    Page(page);
            var main = new GameObject("Main");
            main.SetActive(false);
            main.AddComponent<Bootstrap>();
            main.AddComponent<GameCustomServices>();
            main.AddComponent<InitialPageLoader>();
            main.SetActive(true);
            return main;
        }

        protected static GameObject Page(string path, params Type[] components)
        {
            var page = new GameObject(Path.GetFileNameWithoutExtension(path), typeof(RectTransform));
            page.SetActive(false);
            foreach (var component in components)
                page.AddComponent(component);
            Resources.AddPrefab(path, page);
            return page;
        }

        protected static T Add<T>(GameObject parent = null, string name = null) where T : Component
        {
            var go = new GameObject(name ?? typeof(T).Name, typeof(RectTransform));
            if (parent != null)
                go.transform.SetParent(parent.transform, false);
            return go.AddComponent<T>();
        }

        protected static T Bind<T>(ObservableBehaviour source, string name) where T : new()
        {
            var observer = new T();
            Host.SetField(observer, "_behaviour", source);
            Host.SetField(observer, "_name", name);
            return observer;
        }

        protected static T Value<T>(ObservableBehaviour b, string name)
        {
            return ((Observable<T>)b.Observables[name]).Value;
        }

        protected static void Set<T>(ObservableBehaviour b, string name, T value)
        {
            ((Observable<T>)b.Observables[name]).Value = value;
        }

        protected static void Invoke(ObservableBehaviour b, string name)
        {
            if (b.Observables[name] is ObservableTrigger trigger)
                trigger.Invoke();
            else
                ((ObservableAction)b.Observables[name]).Value();
        }

        protected static void Frames(int count = 1)
        {
            for (var i = 0; i < count; i++)
                Host.Frame();
        }

        /// <summary>
        /// Runs frames until the condition holds (HTTP answers arrive in the frame loop).
        /// </summary>
        protected static void FramesUntil(Func<bool> condition, int maxFrames = 300)
        {
            for (var i = 0; i < maxFrames && !condition(); i++)
            {
                Host.Frame();
                Thread.Sleep(5);
            }
            Assert.True(condition());
        }
    }
}
