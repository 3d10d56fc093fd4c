/*
 * Takes a dressed character to the Level's finish panel with FinishMission, then drives the
 * screenshot and webcam shot panels by clicks and back keys. The tests check the PNG written under
 * persistentDataPath, its copy into the gallery folder, and the file state after delete or close.
 * The webcam tests follow the playing device, its mirroring scale and the chosen camera kept
 * between visits. The last test sets WebCamTexture.deviceCount to 0 and restores it to 2 in a
 * finally block, so later tests still see two cameras.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    // Screenshot and camera shot of the Level and what they rest on: the PNG written to app storage and
    // deleted, the copy into the gallery folder, the popups closed one per back key, the webcam and its switch.
    public class ShotTests
    {
        static ClothesManager CM { get { return ClothesManager.instance; } }
        /// <summary>
        /// Looked up on each use, because every Game.Start builds a new scene.
        /// </summary>
        static TakeScreenShotAndSave Shot { get { return Game.Find("Canvas").GetComponent<TakeScreenShotAndSave>(); } }
        static CameraRender Render { get { return Player.AllObjects().Select(g => g.GetComponent<CameraRender>()).First(r => r != null); } }
        static bool Active(string name) { return Game.Find(name) != null; }

        /// <summary>Level with seed 35 (tShirt5, pants0, shoes0, jewels0), the mission worn, on the finish panel.</summary>
        static void FinishMission()
        {
            // The first load and wait come before the prefs and seed are set. The Level is then
            // loaded again so seed 35 picks the mission that the four items below complete.
            Game.Start("Level");
            Game.Run("wait 0.1");
            PlayerPrefs.SetInt("Tutorial", 1);
            Random.InitState(35);
            Game.Run("load Level", "wait 0.1", "click PlayContinueMissionButton", "wait 0.5");
            foreach (string item in new[] { "tShirt5", "pants0", "shoes0", "jewels0" })
            {
                // Each item's OnClick is called directly, with one frame after it so the wear is
                // applied before the next item.
                Player.AllObjects().Select(g => g.GetComponent<CategoryItem>()).First(i => i != null && i.name == item).OnClick();
                Player.Frame();
            }
            // The 1.5 s wait gives the finish panel time to appear once the mission is complete.
            Game.Run("wait 1.5");
            Assert.True(Active("LevelFinishPanel"));
        }

        /// <summary>
        /// The gallery copy goes under persistentDataPath/Gallery/DressUp, separate from the
        /// app-storage DressUp folder that Delete empties.
        /// </summary>
        static string Gallery { get { return Path.Combine(Application.persistentDataPath, "Gallery", "DressUp"); } }

        [Fact]
        public void ScreenshotWrittenShownSavedToTheGalleryAndDeleted()
        {
            FinishMission();
            Game.Run("click GoToScreenShotButton");
            Assert.True(Active("TakeScreenShotPanel"));
            Assert.False(Active("LevelFinishPanel"));
            // Entering the screenshot panel turns on shooting mode for the character and pinch
            // zoom for its camera.
            Assert.True(CM.selectedCharacter.GetComponent<CharacterDrag>().shootingScene);
            Assert.True(CM.characterCamera.GetComponent<PinchToZoom>().enabled);

            Game.Run("click TakeScreenShotButton");
            // During capture the shutter button and the banner are hidden, and both are back once
            // the popup appears after the wait.
            Assert.False(Game.Find("TakeScreenShotButton").GetComponent<Image>().enabled);
            Assert.False(Active("ZenvirixBanner/Banner"));
            Game.Run("wait 1");
            Assert.True(Active("CameraScreenShotPopup"));
            Assert.True(Game.Find("TakeScreenShotButton").GetComponent<Image>().enabled);
            Assert.True(Active("ZenvirixBanner/Banner"));
            Assert.True(Game.Logged("plays cameraSound"));

            string file = Shot.lastImageName;
            // GetFullPath normalizes the stored path so it compares equal to the one built here.
            Assert.Equal(Path.Combine(Application.persistentDataPath, "DressUp", Shot.fileName), Path.GetFullPath(file));
            byte[] png = File.ReadAllBytes(file);
            Assert.Equal(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, png.Take(8));
            // Width 4 * 256 + 56 = 1080 and height 7 * 256 + 128 = 1920, read as big-endian.
            Assert.Equal(new byte[] { 0, 0, 4, 56, 0, 0, 7, 128 }, png.Skip(16).Take(8)); // IHDR: 1080 x 1920
            Assert.Equal(1080, Shot.screenShotImage.sprite.rect.width);
            // The preview is one third of the shot: 1080 / 3 = 360 and 1920 / 3 = 640.
            Assert.Equal(new Vector2(360, 640), Shot.screenShotImage.rectTransform.sizeDelta);

            Game.Run("click SavePictureButton", "wait 0.1");
            Assert.True(Active("PictureSaved"));
            Assert.True(Game.Native("checkPermissionAndRun()"));
            string copy = Path.Combine(Gallery, Shot.fileName);
            Assert.Equal(png, File.ReadAllBytes(copy));
            // Forward slashes make the expected path match on any platform the tests run on.
            Assert.True(Game.Native("RefreshGallery(" + copy.Replace('\\', '/')));

            // Delete removes only the app-storage file; the gallery copy stays.
            Game.Run("click ClosePictureSaved", "click DeletePictureButton");
            Assert.False(File.Exists(file));
            Assert.True(File.Exists(copy));
            Assert.False(Active("CameraScreenShotPopup"));
            Assert.True(Active("TakeScreenShotPanel"));
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void EachBackKeyClosesOneLayerAndClosingKeepsTheShot()
        {
            FinishMission();
            Game.Run("click GoToScreenShotButton", "click TakeScreenShotButton", "wait 1", "click SavePictureButton", "wait 0.1");
            Game.Run("key Escape");
            Assert.False(Active("PictureSaved"));
            Assert.True(Active("CameraScreenShotPopup"));
            Game.Run("key Escape");
            Assert.False(Active("CameraScreenShotPopup"));
            Assert.True(Active("TakeScreenShotPanel"));
            // Closing the popup with the back key keeps the file, unlike Delete.
            Assert.True(File.Exists(Shot.lastImageName));
            Game.Run("key Escape");
            Assert.False(Active("TakeScreenShotPanel"));
            Assert.True(Active("LevelFinishPanel"));
            // Leaving the screenshot panel turns shooting mode off again.
            Assert.False(CM.selectedCharacter.GetComponent<CharacterDrag>().shootingScene);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void CameraShotWithTheWebcamBehindTheDraggedCharacterThenBack()
        {
            FinishMission();
            Game.Run("click GoToCameraShotButton");
            Assert.True(Active("CameraShotPanel"));
            Assert.True(Render.webcamTexture.isPlaying);
            // The back camera is chosen first and mirrored on both axes with scale (-1, -1, 1).
            Assert.Equal("Back Camera", Render.webcamTexture.deviceName);
            Assert.Same(Render.webcamTexture, Render.shotImage.texture);
            Assert.Equal(new Vector3(-1, -1, 1), Render.transform.localScale);
            Assert.Equal(RenderMode.ScreenSpaceCamera, Game.Find("Canvas").GetComponent<Canvas>().renderMode);
            Assert.Equal(1f, Camera.main.depth);

            Vector3 start = CM.selectedCharacter.transform.position;
            Vector3 screen = Camera.main.WorldToScreenPoint(start);
            // A drag of 192 pixels right and 96 down moves the character by (1, -0.5) world units,
            // that is 192 pixels per unit for this camera.
            Game.Run("drag Character0 " + (screen.x + 192) + " " + (screen.y - 96));
            Assert.True((start + new Vector3(1, -0.5f, 0) - CM.selectedCharacter.transform.position).magnitude < 0.001f);
            // The shadow is hidden while the character can be moved, and it comes back with the
            // reset to local (0, 48, 0) on returning.
            Assert.False(CM.shadowObject.activeSelf);

            Game.Run("click TakeCameraShotButton", "wait 1");
            Assert.True(File.Exists(Shot.lastImageName));
            Game.Run("click ClosePictureButton", "click BackToDressing");
            Assert.True(Game.Logged("[camera] Back Camera stops"));
            Assert.False(Render.webcamTexture.isPlaying);
            Assert.True(Active("LevelFinishPanel"));
            Assert.Equal(new Vector3(0, 48, 0), CM.selectedCharacter.transform.localPosition);
            Assert.False(CM.characterCamera.GetComponent<PinchToZoom>().enabled);
            Assert.True(CM.shadowObject.activeSelf);
            Assert.Empty(Game.Errors());
        }

        [Fact]
        public void TheSwitchGoesBetweenTheTwoCamerasAndIsKeptForTheNextVisit()
        {
            FinishMission();
            Game.Run("click GoToCameraShotButton", "click SwitchCameraButton");
            Assert.Equal("Front Camera", Render.webcamTexture.deviceName);
            Assert.True(Render.webcamTexture.isPlaying);
            // The front camera flips only y, with scale (1, -1, 1), and switching stops the back
            // camera first.
            Assert.Equal(new Vector3(1, -1, 1), Render.transform.localScale);
            Assert.True(Game.Logged("[camera] Back Camera stops"));
            Game.Run("click SwitchCameraButton");
            Assert.Equal("Back Camera", Render.webcamTexture.deviceName);
            Assert.Equal(new Vector3(-1, -1, 1), Render.transform.localScale);

            // The third switch lands on the front camera, and the next visit opens with it again.
            Game.Run("click SwitchCameraButton", "key Escape");
            Assert.False(Render.webcamTexture.isPlaying);
            Assert.True(Active("LevelFinishPanel"));
            Game.Run("click GoToCameraShotButton");
            Assert.Equal("Front Camera", Render.webcamTexture.deviceName);
            Assert.True(Render.webcamTexture.isPlaying);
            Assert.Equal(new Vector3(1, -1, 1), Render.transform.localScale);
        }

        [Fact]
        public void WithoutACameraNothingPlaysAndTheSwitchDoesNothing()
        {
            // Must be set before the scene starts, so the shot panel sees no device from the first
            // frame.
            WebCamTexture.deviceCount = 0;
            try
            {
                FinishMission();
                Game.Run("click GoToCameraShotButton");
                Assert.True(Game.Logged("Nema ni jedna kamera:    0"));
                Assert.False(Render.webcamTexture.isPlaying);
                Assert.Null(Render.shotImage.texture);
                Game.Run("click SwitchCameraButton");
                Assert.False(Render.webcamTexture.isPlaying);
                Assert.DoesNotContain(Debug.messages, m => m.StartsWith("[camera]") && m.EndsWith("plays"));
                // A shot can still be taken and deleted with no camera, and the panel returns to
                // the finish screen without errors.
                Game.Run("click TakeCameraShotButton", "wait 1", "click DeletePictureButton", "click BackToDressing");
                Assert.True(Active("LevelFinishPanel"));
                Assert.Empty(Game.Errors());
            }
            finally { WebCamTexture.deviceCount = 2; }
        }
    }
}
