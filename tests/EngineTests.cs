// Tests of the engine framework (003_engine/src/engine): jobs A1-A9 of ../shared/gaps/jobs.md and their rules.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using engine.controllers;
using engine.data;
using engine.events;
using engine.filesystem;
using engine.helpers;
using engine.operations;
using engine.system;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// A fresh engine in a new temporary folder. The boot object is disabled before its Start, so it
    /// runs coroutines without starting the app; the tests raise MainUpdate after each frame.
    /// </summary>
    static class EngineHost
    {
        /// <summary>
        /// Returns the root of a new folder under the system temp path; the "N" GUID makes it
        /// unique per call, so tests never share files. The engine is pointed at its "persistent"
        /// and "res" subfolders, which later tests fill with data.
        /// </summary>
        public static string Start()
        {
            var dir = Path.Combine(Path.GetTempPath(), "engine-tests", Guid.NewGuid().ToString("N"));
            UnityHost.Init(Path.Combine(dir, "persistent"), Path.Combine(dir, "res"));
            new GameObject("Init").AddComponent<InitController>().enabled = false;
            return dir;
        }

        /// <summary>
        /// Each frame first advances the Unity host, then raises MainUpdate, so operations and
        /// timers driven by MainUpdate see that frame's time.
        /// </summary>
        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++)
            {
                UnityHost.Frame();
                MainUpdate.GlobalDispatch();
            }
        }

        /// <summary>
        /// A fresh StorageController, as at a start (earlier tests leave their storages registered in
        /// it), that loads the data of this version; true once it says INIT_DATA_COMPLETE.
        /// </summary>
        public static bool InitStorage(string version, bool fresh = true)
        {
            // Clearing the private static _instance makes the next StorageController.Get build a
            // new controller, dropping the storages earlier tests registered.
            if (fresh)
                typeof(StorageController).GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            bool done = false;
            Action onDone = () => done = true;
            // The subscription is made before Init, so a completion raised during Init itself is
            // still seen.
            StorageController.Get.Subscribe(onDone, StorageController.StatusEvent.INIT_DATA_COMPLETE);
            StorageController.Get.Init("data", "scheme", version);
            // At most 300 frames are given; if loading never completes, the loop ends and false is
            // returned.
            for (int i = 0; i < 300 && !done; i++)
                Frames(1);
            // The handler is removed so the local flag does not stay referenced by the shared
            // controller.
            StorageController.Get.Unsubscribe(onDone, StorageController.StatusEvent.INIT_DATA_COMPLETE);
            return done;
        }

        /// <summary>
        /// Missing parent folders are created first; the file holds the protobuf bytes of the data,
        /// the form the loaders read back.
        /// </summary>
        public static void Write<T>(string path, T data)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, ProtobufDataSerializer.Get.Serialize(data));
        }
    }

    [Collection("Unity")]
    public class EngineTests
    {
        /// <summary>
        /// Test-only subclasses, used as the type arguments of the engine's generic event and
        /// user-storage bases.
        /// </summary>
        class Sample : DependSceneEvent<Sample> { }
        class SampleArg : DependSceneEvent<SampleArg, int> { }
        class Lures : UserLocalStorageData<UserLureData> { }

        /// <summary>
        /// A settings reader with a single reader-writer, PlayerPrefs or a JSON file, over the same
        /// file name in the persistent folder, so it reads back what SharedSettings saved.
        /// </summary>
        class FileSettings : BaseSharedSettings
        {
            public FileSettings(bool prefs)
            {
                _listReadWriters = new[] { prefs ? (IReadWriterShredSettings)new PlayerPrefsWriterSharedSettings(this) : new JSONReadWriterSharedSettings(this) };
            }
            public override string FileName { get { return "shared_settings.json"; } }
            public override string PathToDir { get { return Application.persistentDataPath; } }
        }

        #region A1 event bus, A2 app state

        [Fact]
        public void EventBus_FiltersAndRunsUntypedBeforeTyped_NewestFirst()
        {
            var e = new BaseEvent<int>();
            var log = new List<string>();
            // Handlers added without a key are untyped; this one has a filter that skips the value
            // 2.
            e.Subscribe(x => log.Add("any" + x), x => x != 2);
            e.Subscribe(x => log.Add("late" + x));
            e.Subscribe(x => log.Add("k" + x), "k");
            e.Dispatch(1);
            e.Dispatch(2);
            e.Dispatch(3, "k");
            e.Dispatch(4, "other");
            // Trace: untyped handlers run newest first, so 1 gives late1, any1; 2 is filtered out
            // of "any", giving only late2; key "k" runs both untyped handlers and then k3; key
            // "other" has no typed handler, so only the untyped pair runs.
            Assert.Equal(new[] { "late1", "any1", "late2", "late3", "any3", "k3", "late4", "any4" }, log);
        }

        [Fact]
        public void EventBus_UnsubscribeDuringDispatch_TakesEffectFromTheNextDispatch()
        {
            var e = new BaseEvent();
            int a = 0, b = 0;
            Action hb = () => b++;
            e.Subscribe(hb);
            // Newest first, so this handler runs before hb and removes it within the first
            // dispatch, yet hb still runs in that dispatch: b ends at 1 while a reaches 2.
            e.Subscribe(() => { a++; e.Unsubscribe(hb); });
            e.Dispatch();
            e.Dispatch();
            Assert.Equal(2, a);
            Assert.Equal(1, b);
        }

        [Fact]
        public void SceneBoundSubscriptions_AreDroppedOnSceneChange()
        {
            var log = new List<string>();
            Action bound = () => log.Add("bound"), kept = () => log.Add("kept");
            Sample.GlobalSubscribe(bound);
            // The false argument keeps this handler across scene changes; the default binds a
            // handler to the scene.
            Sample.GlobalSubscribe(kept, false);
            SampleArg.GlobalSubscribe(x => log.Add("arg" + x));
            Sample.GlobalDispatch();
            SampleArg.GlobalDispatch(5);
            ChangeSceneUnityEvent.GlobalDispatch();
            Sample.GlobalDispatch();
            SampleArg.GlobalDispatch(6);
            // Before the change, newest first gives "kept", "bound", then "arg5". After
            // ChangeSceneUnityEvent only "kept" remains, so dispatching 6 logs nothing.
            Assert.Equal(new[] { "kept", "bound", "arg5", "kept" }, log);
            Assert.False(Sample.Contains(bound));
            Sample.GlobalUnsubscribe(kept);
            Assert.False(Sample.Contains(kept));
        }

        [Fact]
        public void AppState_DispatchesEachNewStateOnce()
        {
            var seen = new List<AppStateController.States>();
            Action onMap = () => seen.Add(AppStateController.Get.CurrentState);
            AppStateController.Get.Subscribe(onMap, AppStateController.States.IN_MAP);
            AppStateController.Get.SetState(AppStateController.States.IN_FIGHT);
            AppStateController.Get.SetState(AppStateController.States.IN_MAP);
            // Setting the current state again raises nothing. The handler reads CurrentState,
            // which is already IN_MAP when it runs.
            AppStateController.Get.SetState(AppStateController.States.IN_MAP);
            AppStateController.Get.Unsubscribe(onMap, AppStateController.States.IN_MAP);
            Assert.Equal(new[] { AppStateController.States.IN_MAP }, seen);
        }

        #endregion

        #region A7 operations, file loading

        [Fact]
        public void Operations_FinishInOrderOverFrames()
        {
            EngineHost.Start();
            var log = new List<string>();
            OperationsManager.Get.Add(() => log.Add("a"));
            // The middle step waits 0.1 s of host time, holding back "c" until it ends.
            OperationsManager.Get.Add(new WaitOperation(0.1f));
            OperationsManager.Get.Add(() => log.Add("c"));
            EngineHost.Frames(3);
            // Three frames are fewer than the wait needs; five more pass it.
            Assert.Equal(new[] { "a" }, log);
            EngineHost.Frames(5);
            Assert.Equal(new[] { "a", "c" }, log);
        }

        [Fact]
        public void Operations_AnErrorStopsTheSequence_NotTheQueue()
        {
            EngineHost.Start();
            var log = new List<string>();
            var failing = new ActionOperation(() => { throw new InvalidOperationException("sequence step"); });
            var sequence = new SeveralOperations(new ActionOperation(() => log.Add("1")), failing, new ActionOperation(() => log.Add("3")));
            // The sequence gets a queue of its own, apart from the queue that Add uses.
            OperationsManager.Get.AddToNewQueue(sequence);
            OperationsManager.Get.Add(new ActionOperation(() => { throw new InvalidOperationException("queue step"); }));
            OperationsManager.Get.Add(() => log.Add("next"));
            EngineHost.Frames(10);
            // The two queues run side by side, so the log is sorted before comparing. "3" is
            // absent because the failing step ends its sequence; "next" is present because a
            // failure in the main queue does not stop the steps after it.
            Assert.Equal(new[] { "1", "next" }, log.OrderBy(x => x));
            Assert.True(failing.IsError);
            Assert.False(sequence.IsComplete);
        }

        [Fact]
        public void ResourcesManager_LoadsFromServerOnce_ThenFromCacheWhileMtimeMatches()
        {
            var dir = EngineHost.Start();
            EngineHost.Write(Path.Combine(dir, "server", "data", "1", "scheme"),
                new DataScheme { dataInfo = new List<DataSchemeFileInfo> { new DataSchemeFileInfo { type = "X", mtime = 3 } } });
            LoadNetworkFileOperation.Host = Path.Combine(dir, "server");
            try
            {
                // The second argument is the expected mtime; loading is asynchronous, so nothing
                // is loaded until frames pass.
                var loaded = ResourcesManager.Get.Load<ProtobufAssetFile<DataScheme>>("data/1/scheme", 3, "/data/1/scheme");
                Assert.False(loaded.IsLoaded);
                EngineHost.Frames(3);
                Assert.Equal("X", loaded.Data.dataInfo[0].type);

                // From here any network fetch fails, so whatever still loads must come from the
                // cache.
                LoadNetworkFileOperation.Host = Path.Combine(dir, "nowhere");
                // Same name and mtime 3, so the cached copy is ready at once without a frame.
                var cached = ResourcesManager.Get.Load<ProtobufAssetFile<DataScheme>>(new FileName("data/1/scheme", 3, "/data/1/scheme"));
                Assert.True(cached.IsLoaded);
                // mtime 4 does not match the cached 3, so a fetch is tried, fails, and the file
                // stays unloaded.
                var stale = ResourcesManager.Get.Load<ProtobufAssetFile<DataScheme>>("data/1/scheme", 4, "/data/1/scheme");
                EngineHost.Frames(3);
                Assert.False(stale.IsLoaded);
            }
            finally
            {
                // Host is static and shared by every test, so it is reset even if an assertion
                // fails.
                LoadNetworkFileOperation.Host = string.Empty;
            }
        }

        [Fact]
        public void NetworkFile_ThatCannotBeConverted_EndsInErrorAndNotComplete()
        {
            var dir = EngineHost.Start();
            // A plain text file that is not protobuf data, given to the network loader as its
            // path.
            var path = Path.Combine(dir, "bad.bytes");
            File.WriteAllText(path, "not a scheme");
            var operation = LoadNetworkFileOperation.Create<ProtobufAssetFile<DataScheme>>(path);
            OperationsManager.Get.Add(operation);
            EngineHost.Frames(3);
            // The conversion failure leaves the operation in error and not complete, and the file
            // unloaded.
            Assert.True(operation.IsError);
            Assert.False(operation.IsComplete);
            Assert.False(operation.File.IsLoaded);
        }

        #endregion

        #region A3 reference data, A4 user tables, A6 shared settings

        [Fact]
        public void StorageController_LoadsTheSchemeAndTablesIntoStoragesAndIndexes()
        {
            var dir = EngineHost.Start();
            var data = Path.Combine(dir, "res", "data", "1");
            // The scheme lists the types to load; each type's table is read from "<type>.bytes" in
            // the same version folder.
            EngineHost.Write(Path.Combine(data, "scheme.bytes"), new DataScheme
            {
                dataInfo = new List<DataSchemeFileInfo>
                {
                    new DataSchemeFileInfo { type = "PixelMonData", mtime = 1 },
                    new DataSchemeFileInfo { type = "LevelData", mtime = 1 }
                }
            });
            EngineHost.Write(Path.Combine(data, "PixelMonData.bytes"), new Dictionary<int, PixelMonData> { { 7, new PixelMonData { id = 7, title = "Bulb" } } });
            EngineHost.Write(Path.Combine(data, "LevelData.bytes"), new Dictionary<int, LevelData>
            {
                { 1, new LevelData { level = 1, expToNextLevel = 10 } },
                { 2, new LevelData { level = 2, expToNextLevel = 25 } }
            });
            Assert.True(EngineHost.InitStorage("1"));
            Assert.Equal("Bulb", PixelMonStorageData.Get.GetObjectByKey(7).title);
            // Index 0 searched with key 2 returns the level-2 record, whose expToNextLevel is 25.
            Assert.Equal(25, LevelStorageData.Get.Search(0, 2)[0].expToNextLevel);
            // CubeStorageData is absent from the scheme, so it stays empty.
            Assert.Empty(CubeStorageData.Get.Data);
        }

        [Fact]
        public void UserTable_IsSavedToSqliteAndReadBack()
        {
            var dir = EngineHost.Start();
            var db = new SQLiteDBConnection();
            db.Open(Path.Combine(dir, "user"));
            // Each call builds a new table object over the same connection and reads its rows from
            // the database.
            Func<Lures> open = () =>
            {
                var t = new Lures { TableName = "lures", SqlConnect = db, Serializer = ProtobufDataSerializer.Get };
                t.InitData();
                return t;
            };
            var table = open();
            var first = table.NewObject();
            first.latitude = 1.5;
            table.SaveObject(first);
            table.BeginTransaction();
            var second = table.NewObject();
            second.artikulId = 9;
            table.SaveObject(second);
            table.RemoveObject(first.Id);
            // Before the commit, a freshly opened table over the same connection reads no rows.
            Assert.Empty(open().Data);
            table.CommitTransaction();

            var read = open();
            // NewObject gave ids 1 and 2; after the commit only id 2 remains, with artikulId 9.
            Assert.Equal(new[] { 2 }, read.Data.Keys);
            Assert.Equal(9, read.GetObjectByKey(2).artikulId);
        }

        [Fact]
        public void SharedSettings_AreSavedAndReadBack()
        {
            EngineHost.Start();
            SharedSettings.Get.SetValue("serverUserId", 12, true);
            // Both the JSON-file reader and the PlayerPrefs reader see the saved 12.
            Assert.Equal(12, new FileSettings(false).GetValue<int>("serverUserId"));
            Assert.Equal(12, new FileSettings(true).GetValue<int>("serverUserId"));
            // A missing key yields the default passed in, here "x".
            Assert.Equal("x", new FileSettings(true).GetValue("missing", "x"));
        }

        #endregion

        #region A8 helpers, A9 device info

        [Fact]
        public void Crc32_OfKnownBytes_ChainsAndReadsFiles()
        {
            var bytes = Encoding.ASCII.GetBytes("123456789");
            // The same CRC must come from one pass over all nine bytes and from a chained run
            // (first 4 bytes, then the last 5 seeded with that result).
            Assert.Equal(0x577D8692u, CRC32.Crc32_bitwise(bytes, bytes.Length, 0));
            Assert.Equal(0x577D8692u, CRC32.Crc32_bitwise(bytes.Skip(4).ToArray(), 5, CRC32.Crc32_bitwise(bytes, 4, 0)));
            var file = Path.GetTempFileName();
            File.WriteAllBytes(file, bytes);
            // Reading the bytes back from a file gives the same value.
            Assert.Equal(0x577D8692u, CRC32.CRC32ForFile(file));
        }

        [Fact]
        public void CircularBuffer_DropsTheOldestPastItsSize()
        {
            var buffer = new CircularBuffer<int>(3);
            for (int i = 1; i <= 5; i++)
                buffer.Add(i);
            // With size 3, adding 1 through 5 drops 1 and 2, and enumeration yields the oldest
            // kept item first.
            Assert.Equal(new[] { 3, 4, 5 }, buffer);
            // A size of zero is rejected.
            Assert.Throws<ArgumentException>(() => new CircularBuffer<int>(0));
        }

        [Fact]
        public void XoredValues_RoundTrip()
        {
            Assert.Equal(-7, new XoredInt(-7).Value);
            Assert.Equal(2.5f, new XoredFloat(2.5f).Value);
            // Extreme and signed values are included so that every bit pattern survives the round
            // trip.
            Assert.Equal(1e10, new XoredDouble { Value = 1e10 }.Value);
            Assert.Equal(long.MinValue, new XoredLong { Value = long.MinValue }.Value);
            Assert.Equal("nick", new XoredString { Value = "nick" }.Value);
            // The transformed form of -7 differs from -7, so the stored value is not the plain
            // one.
            Assert.NotEqual(-7, EncryptionHelper.ProcessXor(-7));
        }

        [Fact]
        public void DictionaryProtoSerialize_RoundTrip()
        {
            var dict = new DictionaryProtoSerialize();
            dict["a"] = new SimpleTypeWrapObjectProtobuf { IntValue = 3 };
            dict[5] = new SimpleTypeWrapObjectProtobuf { StringValue = "x" };
            // Round trip through the serialized bytes.
            var copy = DictionaryProtoSerialize.Create(dict.Serialize());
            Assert.Equal(3, copy["a"].IntValue);
            // The int key 5 comes back as the string "5".
            Assert.Equal("x", copy["5"].StringValue);
            // A missing key reads as null instead of throwing.
            Assert.Null(copy["b"]);
            // Pairs are joined as key=value with "&", in the order they were added.
            Assert.Equal("a=3&5=x", copy.UrlEncoding());
        }

        [Fact]
        public void SystemInfo_IsTheDesktopOneOffAndroid()
        {
            Assert.IsType<DesctopSystemInfo>(ISystemInfo.Get);
            // The desktop info never reports a low device.
            Assert.False(ISystemInfo.Get.IsLowDevice);
        }

        #endregion
    }
}
