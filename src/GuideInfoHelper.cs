using UnityEngine;
using System.Collections.Generic;
using Qarth;
using System.IO;

namespace SydaTia.Game
{
    public class GuideInfoHelper
    {
        public static string GetEditorSavePath(string prefabName)
        {
            var fileName = string.Format("guide_{0}.bin", prefabName);
            string filePath = string.Format("{0}/../GuideInfo" , Application.dataPath);
            if (!Directory.Exists(filePath))
                Directory.CreateDirectory(filePath);

            return string.Format("{0}/{1}", filePath, fileName);
        }

        public static string GetRuntimeSavePath(string prefabName)
        {
            var fileName = string.Format("guide_{0}.bin", prefabName);
            return string.Format("GuideInfo/{0}", fileName);
        }

        public static void SaveGuideInfo(string prefabName, GuideInfo info)
        {
            SerializeHelper.SerializeJson(GetEditorSavePath(prefabName), info, false);
            string relativeDir = GetRuntimeSavePath(prefabName);
            string StreamingAssertsDir = FilePath.streamingAssetsPath + relativeDir;
            StreamingAssertsDir = StreamingAssertsDir.Remove(StreamingAssertsDir.LastIndexOf("/"));
            if (!Directory.Exists(StreamingAssertsDir))
                Directory.CreateDirectory(StreamingAssertsDir);
            SerializeHelper.SerializeJson(FilePath.streamingAssetsPath + relativeDir, info, false);
        }

        public static GuideInfo GetGuideInfo(string prefabName)
        {
            return SerializeHelper.DeserializeJsonRelativePath<GuideInfo>(GetRuntimeSavePath(prefabName), false);
        }

#if UNITY_EDITOR
        [UnityEditor.MenuItem("GameTools/ExportGuideInfos")]
#endif
        public static void ExportAllGuideInfos()
        {
            string dir = string.Format("{0}/../GuideInfo", Application.dataPath);
            string toDir = Application.streamingAssetsPath + "/GuideInfo/";
            DirectoryInfo streamingAssertsDir = new DirectoryInfo(toDir);
            //如果存在先清空
            if (streamingAssertsDir.Exists)
            {
                streamingAssertsDir.Delete(true);
            }
            //create new
            streamingAssertsDir.Create();
            DirectoryInfo dirInfo = new DirectoryInfo(dir);

            FileInfo[] files = dirInfo.GetFiles();

            for (int i = 0; i < files.Length; i++)
            {
                //读数据
                var fileName = files[i].Name;
                var fromPath = Path.Combine(dir, fileName);
                using (FileStream fs = new FileStream(fromPath, FileMode.Open))
                {
                    GuideInfo info = SerializeHelper.DeserializeJson<GuideInfo>(fs, false);
                    string tartgetPath = toDir + fileName;
                    SerializeHelper.SerializeJson(tartgetPath, info, false);
                }
            }
            Debug.Log("Export Success");
        }
    }
}
