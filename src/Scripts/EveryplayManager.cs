/*
 * Wraps the Everyplay recording plugin with static helpers and saves screen thumbnails. On
 * Android, recordings are looked for under the app's cache/sessions folder on external storage.
 * Initialze clears old sessions there before starting the plugin, and the recorded-video helpers
 * search that same folder for .mp4 files. CopyToVideo copies the first recording found to the
 * device's movies folder. TakeThumbnail captures the current frame in a coroutine, scales it with
 * ResizeTexture and writes it as a PNG under persistent data.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System;

public class EveryplayManager : MonoBehaviour
{
    private static string androidRootPath
    {
        get
        {
            string path = string.Empty;

            // Resolves to <external root>/Android/data/<bundle id>/cache/sessions and is rebuilt
            // on every read.
            path = NORDEVEXAndroidManager.Instance.GetExternalRootPath() + "/Android/data/" + Application.bundleIdentifier + "/cache/sessions";

            return path;
        }
    }

    public static void Initialze()
    {
        string everyplayCache = androidRootPath;

        Debug.Log("PATH Test : " + everyplayCache);
        Debug.Log("PATH Test : " + Directory.Exists(everyplayCache));

        if (Directory.Exists(everyplayCache))
        {
            // Only subfolders are deleted, recursively, and a failure on one is logged without
            // stopping the others; loose files at the top level stay.
            string[] directorys = Directory.GetDirectories(everyplayCache, "*.*", SearchOption.TopDirectoryOnly);


            foreach (string direcotry in directorys)
            {
                try
                {
                    Directory.Delete(direcotry, true);
                    Debug.Log("Delete! Everyplay Cache.");
                }
                catch (Exception e)
                {
                    Debug.Log("Delete! Everyplay Cache Fail : " + e.Message);
                }

            }
        }

        Everyplay.Initialize();
        Everyplay.SetTargetFPS(60);


    }

    public static bool IsSupported()
    {
        bool isSupport = false;

        // Recording needs all three: plugin support, recording support and a device that is not
        // single-core.
        isSupport = Everyplay.IsSupported() && Everyplay.IsRecordingSupported() && !Everyplay.IsSingleCoreDevice();

        return isSupport;
    }

    public static bool IsRecording()
    {
        bool isRecording = false;

        isRecording = Everyplay.IsRecording();

        return isRecording;
    }

    public static void RecordingStart()
    {
        if (IsSupported() == true)
        {
            Everyplay.StartRecording();
        }
    }

    public static void RecordingStop()
    {
        if (Everyplay.IsRecording() == true)
        {
            Everyplay.StopRecording();
        }
    }

    /// <summary>
    /// Returns without copying when the Android manager singleton is unavailable or the movies
    /// folder does not exist.
    /// </summary>
    public static void CopyToVideo()
    {
        if (MonoSingleton<NORDEVEXAndroidManager>.Verify() == false)
        {
            return;
        }

        string moviePath = NORDEVEXAndroidManager.Instance.GetMoviesPath();

        LogFile.Write("Path? : " + moviePath);

        DirectoryInfo directory = new DirectoryInfo(moviePath);

        if (directory.Exists == true)
        {
            try
            {
                MonoSingleton<PopupManager>.Instant.AddLoadingScreen(true);       
                // The file name has minute precision and File.Copy does not overwrite, so a second
                // copy within the same minute throws. That error, or the empty source path
                // returned when nothing was recorded, lands in the catch and no toast is shown.
                File.Copy(GetRecordedVideoPath(), string.Format("{0}/billiardsGod_{1}.mp4", moviePath, DateTime.Now.ToString("yyyyMMddHHmm")));
                MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22010100"));   //동영상이 저장되었습니다
            }
            catch (Exception e)
            {
                LogFile.Write(e.Message);
            }
            finally
            {
                // The loading screen is hidden whether or not the copy succeeded.
                MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
            }
        }
    }

    public static string DefultThumbnailPath { get { return Application.persistentDataPath + "/Thumbnail"; } }

    /// <summary>
    /// Static code cannot start a coroutine, so it runs on the NetData singleton, and nothing
    /// happens if that singleton is absent. aspectRatio scales both sides: 0.25 turns 1920x1080
    /// into 480x270.
    /// </summary>
    public static void TakeThumbnail(string thumbnailName, float aspectRatio = 0.25f)
    {
        if (MonoSingleton<LordeTec.NetData>.Verify() == false)
        {
            return;
        }

        MonoSingleton<LordeTec.NetData>.Instant.StartCoroutine(_TakeThumbnail(thumbnailName, aspectRatio));
    }

    private static IEnumerator _TakeThumbnail(string thumbnailName, float aspectRatio)
    {
        // Waiting for the end of the frame lets ReadPixels copy the fully rendered screen.
        yield return new WaitForEndOfFrame();

        string directoryPath = DefultThumbnailPath;

        DirectoryInfo direcotry = new DirectoryInfo(directoryPath);

        //지정된 폴더가 없으면, 생성한다.
        if (direcotry.Exists == false)
        {
            Directory.CreateDirectory(directoryPath);
        }

        string filePath = directoryPath + "/" + thumbnailName;

        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        texture.ReadPixels(new Rect(0f, 0f, Screen.width, Screen.height), 0, 0);
        yield return 0;

        Texture2D resized = texture.ResizeTexture(aspectRatio);
        // Both the full-size and the resized textures are destroyed once used, so neither outlives
        // the coroutine.
        UnityEngine.Object.DestroyObject(texture);
        texture = resized;

        // An existing file with the same name is overwritten.
        File.WriteAllBytes(filePath, texture.EncodeToPNG());
        UnityEngine.Object.DestroyObject(texture);
    }

    public static void OpenShare()
    {
        Everyplay.SetMetadata("testtext", "TEST UPLOAD");
        Everyplay.ShowSharingModal();
    }

    /// <summary>
    /// True when any .mp4 exists anywhere below the sessions folder.
    /// </summary>
    public static bool IsRecordedVideo()
    {
        bool isRecordedVideo = false;

        string recordPath = androidRootPath;

        if (Directory.Exists(recordPath) == true)
        {
            string[] recordFiles = Directory.GetFiles(recordPath, "*.mp4", SearchOption.AllDirectories);

            if (recordFiles.Length > 0)
                isRecordedVideo = true;
        }

        return isRecordedVideo;
    }

    public static string GetRecordedVideoPath()
    {
        string recordPath = string.Empty;

        string directoryPath = androidRootPath;

        if (Directory.Exists(directoryPath) == true)
        {
            string[] recordFiles = Directory.GetFiles(directoryPath, "*.mp4", SearchOption.AllDirectories);

            // Takes the first file in the order Directory.GetFiles returns. The result stays an
            // empty string when the folder or any .mp4 is missing.
            if (recordFiles.Length > 0)
                recordPath = recordFiles[0];
        }

        return recordPath;
    }
}

internal static class Texture2DExtendMethod
{
    /// <summary>
    /// 화면비율에 따른 텍스쳐 크기 변형
    /// </summary>
    /// <param name="source">원본의 이미지</param>
    /// <param name="aspectRatio">화면비율 수치(0.5, 1.0)</param>
    /// <param name="useMipmap">중간단계의 맵을 만들어줌</param>
    /// <param name="mipLevel">밉맵을 만들어 줄 단계</param>
    /// <returns>변경된 이미지</returns>
    public static Texture2D ResizeTexture(this Texture2D source, float aspectRatio, bool useMipmap = true, int mipLevel = 0)
    {
        //원본 이미지에서 화면비율에 속하는 사이즈 만큼을 형변환 하여 사이즈 변수 선언.
        int targetWidth = Mathf.RoundToInt(source.width * aspectRatio);
        // Sizes round to the nearest pixel, so 0.25 of 1081 gives 270.
        int targetHeight = Mathf.RoundToInt(source.height * aspectRatio);

        return source.ResizeTexture(targetWidth, targetHeight, useMipmap, mipLevel);
    }

    /// <summary>
    /// 정확한 텍스쳐 변환
    /// </summary>
    /// <param name="source">원본 이미지</param>
    /// <param name="targetWidth">변할 너비 크기</param>
    /// <param name="targetHeight">변할 높이 크기</param>
    /// <param name="useMipmap">중간단계의 맵을 만들어줌</param>
    /// <param name="mipLevel">밉맵을 만들어 줄 단계</param>
    /// <returns>변경된 이미지</returns>
    public static Texture2D ResizeTexture(this Texture2D source, int targetWidth, int targetHeight, bool useMipmap = true, int mipLevel = 0)
    {
        //타겟 이미지 생성
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, useMipmap);

        //원본 이미지의 픽셀 추출
        Color[] temporaryPixels = source.GetPixels(0);

        //원본 이미지 사이즈 설정.
        Vector2 source_size = new Vector2(source.width, source.height);

        //변환할 크기의 픽셀 영역 선언.(가로 * 세로)
        int pixelLengh = targetWidth * targetHeight;

        //변환할 크기의 픽셀 색상 리스트 선언.
        Color[] newPixelColor = new Color[pixelLengh];

        //변환될 이미지의 픽셀 크기 설정.
        Vector2 newPixelsSize = new Vector2(source_size.x / targetWidth, source_size.y / targetHeight);
        Vector2 uv;

        uv = new Vector2();

        // Each target pixel is a box-filtered average. Its index is split into column and row
        // (row-major) and mapped to a source position uv; every source pixel within half a span
        // either side is summed, then divided by their count.
        for (int pixelIndex = 0; pixelIndex < pixelLengh; pixelIndex++)
        {
            //새로운 픽셀 산출
            float positionX = (pixelIndex % targetWidth);
            float positionY = Mathf.Floor(pixelIndex / targetWidth);

            //새로운 픽셀의 위치를 원본의 비율로 배치.
            uv.x = ((positionX / targetWidth) * source_size.x);
            uv.y = ((positionY / targetHeight) * source_size.y);

            // xX and yX bound the source columns and yY and xY the rows, clamped to the image.
            // Example: at a 4x span, target column 10 maps to uv.x 40, giving columns 38 to 41.
            int xX = (int)(Mathf.Max(Mathf.Floor(uv.x - (newPixelsSize.x * .5f)), 0));
            int yX = (int)(Mathf.Min(Mathf.Ceil(uv.x + (newPixelsSize.x * .5f)), source_size.x));
            int yY = (int)(Mathf.Max(Mathf.Floor(uv.y - (newPixelsSize.y * .5f)), 0));
            int xY = (int)(Mathf.Min(Mathf.Ceil(uv.y + (newPixelsSize.y * .5f)), source_size.y));

            Color color;
            color = new Color();
            float linePixelCount = 0.0f;

            for (int itor0 = yY; itor0 < xY; itor0++)
            {
                for (int itor1 = xX; itor1 < yX; itor1++)
                {
                    // GetPixels lists pixels row by row from the bottom, so row * width + column
                    // picks one.
                    color += (temporaryPixels[(int)(itor0 * source_size.x + itor1)]);

                    linePixelCount += 1.0f;
                }
            }

            newPixelColor[pixelIndex] = color / (float)linePixelCount;
        }

        // Only the given mip level is filled. Apply uploads it and, by default, rebuilds the other
        // mip levels from level 0.
        result.SetPixels(newPixelColor, mipLevel);

        result.Apply();

        return result;
    }
}
