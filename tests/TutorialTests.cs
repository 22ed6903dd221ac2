/*
 * Plays tutorial steps on a real player prefab through frames, starting from play points the way
 * the map would. The constructor sets up the economy and user before UnityHost, adds
 * InitController disabled so no boot runs, and registers the player as MapUnitsController's own.
 * Frames pumps a host frame and then a MainUpdate dispatch each time, since nothing else
 * dispatches MainUpdate here. Complete and IsComplete write and read the user's saved steps, so a
 * test can start at any step and check which ones ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using engine.events;
using engine.unity;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>The tutorial (issue 14): steps played from the map's play points, through frames.</summary>
    [Collection("Unity")]
    public class TutorialTests : IDisposable
    {
        /// <summary>
        /// The player the steps act on. Its transform is MapUnitsController's MyPlayer.
        /// </summary>
        readonly GameObject _player;

        public TutorialTests()
        {
            string root = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "Game.csproj"))) root = Path.GetDirectoryName(root);
            // EconomyHost.Start returns the folder that UnityHost.Init uses as its save folder.
            string dir = EconomyHost.Start();
            UserController.Get.InitUserData("Ash");
            UnityHost.Init(dir, Path.Combine(root, "003_engine", "Resources"));
            new GameObject("Init").AddComponent<InitController>().enabled = false;

            // Loaded from PrefabDefinitions.PathToPlayer plus "/PlayerOnMap".
            _player = UnityEngine.Object.Instantiate(Resources.Load<GameObject>(PrefabDefinitions.PathToPlayer + "/PlayerOnMap"));
            MapUnitsController.Get.MyPlayer = _player.transform;
        }

        /// <summary>A new scene ends the step left playing; every object goes, so that none stays subscribed.</summary>
        public void Dispose()
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
            Frames(1);
            // Only root objects are destroyed. Their children go with them.
            foreach (GameObject o in UnityHost.Objects)
                if (o.transform.parent == null) UnityEngine.Object.Destroy(o);
            Frames(1);
        }

        static void Frames(int n)
        {
            // Each frame is a host frame first, then the MainUpdate dispatch.
            for (int i = 0; i < n; i++)
            {
                UnityHost.Frame();
                MainUpdate.GlobalDispatch();
            }
        }

        static void Complete(params TutorialController.StepId[] steps)
        {
            // Saves steps in the given order, as if each had been played.
            foreach (var step in steps)
                UserController.Get.SaveTutorialStep(step);
        }

        static bool IsComplete(TutorialController.StepId step)
        {
            // Steps are stored by their enum names, so the check compares ToString.
            return UserController.Get.CurrentUser.tutorial.completeSteps.Contains(step.ToString());
        }

        [Fact]
        public void FirstMapPlaysTheStepsEachOnItsEvent()
        {
            TutorialController.Get.Play(TutorialController.PlayPoint.MAP_READY);
            Frames(3);
            Assert.Null(GameObject.Find("UITutorial")); // the map's first load is not over

            // The first-load flag on the player's shared data is cleared, which the view needs
            // before the welcome step shows.
            _player.GetComponent<PlayerComponents>().playerControlController.SharedData.isBlockAsmUpdateMapByFirstLoading = false;
            Frames(3);
            Assert.True(TutorialView.Get.IsVisible);
            Assert.Equal(LocalizationManager.GetTranslate("tutorial.welcome"), TutorialView.Get.label.text);

            // Clicking "back" ends the welcome step, saving FIRST_LOADING_MAP, and the zoom step
            // shows next.
            GameObject.Find("back").SendMessage("OnClick");
            Frames(3);
            Assert.True(IsComplete(TutorialController.StepId.FIRST_LOADING_MAP));
            Assert.Equal(LocalizationManager.GetTranslate("tutorial.zoom"), TutorialView.Get.label.text);

            var camera = _player.GetComponent<PlayerCameraController>();
            Frames(600); // the step zooms the camera in
            // The zoom step ends with the camera within 1 unit of ZoomMinDistance.
            Assert.True(camera.CurretnOffsetPositionDistance < camera.ZoomMinDistance + 1f);
            Assert.True(IsComplete(TutorialController.StepId.CAMERA_ZOOM));
            Assert.False(IsComplete(TutorialController.StepId.CATCH_FIRST_MON)); // waits for a creature in range
            // While the catch step waits, the tutorial stays in use.
            Assert.True(TutorialController.Get.UseTutorial);
        }

        [Fact]
        public void TheZoomStepEndsWhenTheCameraIsAlreadyInAndAFrameZoomsOverAUnit()
        {
            // The welcome step is marked done, so MAP_READY starts at the zoom step.
            Complete(TutorialController.StepId.FIRST_LOADING_MAP);
            var camera = _player.GetComponent<PlayerCameraController>();
            camera.ZoomSensetivity = 1f; // at 30 frames a second, 70 / 30 = 2.3 units a frame
            Frames(1);
            // Pinched fully in before the step, as CameraInputProcess zooms.
            camera.Zoom(-100f);
            // Equality after a -100 zoom shows that ZoomMinDistance is a floor the zoom stops at.
            Assert.Equal(camera.ZoomMinDistance, camera.CurretnOffsetPositionDistance);

            TutorialController.Get.Play(TutorialController.PlayPoint.MAP_READY);
            Frames(30);
            // Done, the camera at most a frame's zoom out.
            Assert.True(IsComplete(TutorialController.StepId.CAMERA_ZOOM));
            // 3 units leaves room for one frame's 2.3-unit zoom out.
            Assert.True(camera.CurretnOffsetPositionDistance < camera.ZoomMinDistance + 3f);
        }

        [Fact]
        public void TheCatchStepPutsItsCreatureInRangeOfAPlayerAwayFromTheMapsOrigin()
        {
            // The first two steps are done, so the catch step is next.
            Complete(TutorialController.StepId.FIRST_LOADING_MAP, TutorialController.StepId.CAMERA_ZOOM);
            // Every creature hidden: the tiles spawn none, and the step finds none in range.
            CustomContentController.Get.hideMons = PixelMonStorageData.Get.GetValues().Select(m => m.id).ToList();
            try
            {
                // The map shown at the device's place, its origin.
                UnityHost.SetLocation(55.75, 37.62);
                ScreenController.Get.ShowScreen(MapScreen.Get);
                Frames(30);
                // The device 300 m north: the player walks there.
                for (int i = 0; i < 20; i++)
                {
                    // METER_TO_DEG turns 300 m into degrees of latitude. Twenty fixes, 15 frames
                    // apart, give the filtered position time to settle near 300 on z.
                    UnityHost.SetLocation(55.75 + 300 * GPSKalmanFilter.METER_TO_DEG, 37.62);
                    Frames(15);
                }
                // Z is the north axis on the map, at about one unit per metre, going by this
                // range.
                Assert.InRange(MapUnitsController.Get.MyPlayer.position.z, 290f, 310f);

                // The step spawns its creature in range of the player, and points at it.
                TutorialController.Get.Play(TutorialController.PlayPoint.MAP_READY);
                Frames(3);
                Assert.Equal(LocalizationManager.GetTranslate("tutorial.catch"), TutorialView.Get.label.text);
                Assert.True(TutorialView.Get.IsVisible);
            }
            finally
            {
                // Restored in finally so later tests see every creature again.
                CustomContentController.Get.hideMons = new List<int>();
            }
        }

        [Fact]
        public void TapOnAnotherObjectIsFilteredOutAndAFinishedStepIsNotReplayed()
        {
            // Four steps are done, so the training step is the one MAP_UI_READY plays.
            Complete(TutorialController.StepId.FIRST_LOADING_MAP, TutorialController.StepId.CAMERA_ZOOM,
                TutorialController.StepId.CATCH_FIRST_MON, TutorialController.StepId.ASTRAL_TWIN);
            Assert.True(TutorialController.Get.IsAvailableForTrain);
            TutorialController.Get.Play(TutorialController.PlayPoint.MAP_UI_READY);
            Frames(2);
            // A plain object stands next to one carrying UIWidget and TutorialUIComponent. The
            // frames after making them let the step take the component's object as its target.
            var other = new GameObject("OtherPoint");
            var item = new GameObject("TrainItem");
            item.AddComponent<UIWidget>();
            item.AddComponent<TutorialUIComponent>();
            Frames(3);

            Assert.True(TutorialView.Get.IsVisible);
            // While the step is up, only clicks on its target pass the filter.
            Assert.False(TutorialController.Get.FilterClick(other));
            Assert.True(TutorialController.Get.FilterClick(item));
            other.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
            Frames(3);
            // A click elsewhere does not complete the step.
            Assert.False(IsComplete(TutorialController.StepId.TRAIN_MON));

            item.SendMessage("OnClick");
            Frames(3);
            // Clicking the target completes TRAIN_MON and marks the user as having trained a
            // creature.
            Assert.True(IsComplete(TutorialController.StepId.TRAIN_MON) && UserController.Get.CurrentUser.tutorial.isTrainedMon);
            Assert.False(TutorialView.Get.IsVisible || TutorialController.Get.UseTutorial);

            // Played again after completion, the step does not show, even with a new component,
            // and the filter lets every click through.
            TutorialController.Get.Play(TutorialController.PlayPoint.MAP_UI_READY);
            new GameObject("NextItem").AddComponent<TutorialUIComponent>();
            Frames(3);
            Assert.False(TutorialView.Get.IsVisible);
            Assert.True(TutorialController.Get.FilterClick(other));
        }
    }
}
