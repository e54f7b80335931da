/*
 * Downloads update files one request at a time inside a single coroutine. StartUpdate clears
 * IsDone and starts Download. Download sends each folder URL through PointAtUpdateHost, then
 * fetches that folder's list and each listed file in turn. A failed list skips its whole folder
 * and a failed file skips only that file; both are just logged. IsDone turns true after the last
 * folder whatever failed, so callers learn only that the update ended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace AssetBundleBrowser.AssetBundlePacker
{
    /// <summary>
    /// Hot update: from each update folder URL it reads the list "files.txt" (one path a line) and
    /// downloads each listed file under persistentDataPath/savePath. PlayerPrefs "UpdateHost"
    /// (host:port), when set, is the server the folders (and AppConfig's app_config.json) are read from.
    /// </summary>
    public class Updater : MonoSingleton<Updater>
    {
        public bool IsDone { get; private set; }

        public void StartUpdate(List<string> urls, string savePath)
        {
            IsDone = false;
            StartCoroutine(Download(urls, savePath));
        }

        IEnumerator Download(List<string> urls, string savePath)
        {
            string dir = Path.Combine(Application.persistentDataPath, savePath);
            foreach (var folder in urls)
            {
                string url = PointAtUpdateHost(folder);
                // Names are appended straight to the folder URL, so each folder URL must end in
                // '/'.
                var list = new WWW(url + "files.txt");
                yield return list;
                if (!string.IsNullOrEmpty(list.error))
                {
                    Debug.LogError("Update list failed: " + url + " " + list.error);
                    continue;
                }
                foreach (var line in list.text.Split('\n'))
                {
                    // Trim also drops the '\r' that a CRLF list leaves before each '\n', and blank
                    // lines are skipped.
                    string name = line.Trim();
                    if (name.Length == 0)
                        continue;
                    var file = new WWW(url + name);
                    yield return file;
                    if (!string.IsNullOrEmpty(file.error))
                    {
                        Debug.LogError("Update failed: " + url + name + " " + file.error);
                        continue;
                    }
                    string target = Path.Combine(dir, name);
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.WriteAllBytes(target, file.bytes);
                    Debug.Log("Updated " + name);
                }
            }
            IsDone = true;
        }

        public static string PointAtUpdateHost(string url)
        {
            string host = PlayerPrefs.GetString("UpdateHost", string.Empty);
            if (host.Length == 0)
                return url;
            // A setting with no port gives Port 80. UriBuilder keeps the folder's scheme and path
            // and swaps only its host and port.
            var target = new Uri("http://" + host);
            return new UriBuilder(url) { Host = target.Host, Port = target.Port }.Uri.ToString();
        }
    }
}
