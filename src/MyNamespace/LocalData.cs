/*
 * Builds one JSON configuration on first access to Conf by merging several text assets under
 * Resources/JSON, keeps it for later calls, and can write a JSON object to a file.
 */
using UnityEngine;
using System.Text;
using fastJSON;
using System;
using System.IO;

namespace MyNamespace
{
    public static class LocalData
    {
        private static JsonObject _conf;
        public static fastJSON.JsonObject Conf
        {
            get
            {
                if (_conf == null)
                {
                    StringBuilder confSB = new StringBuilder();
                    confSB.Append("{");
                    for (int i = 0; i < ConfNames.Length; i++)
                    {
                        var txtAsset = Resources.Load("JSON/" + ConfNames[i]) as TextAsset;
                        var txt = txtAsset.text.Trim();
                        // Drops the outer braces of each file so the members join into one object:
                        // {"a":1} and {"b":2} become {"a":1,"b":2}. Each file must therefore be a
                        // single JSON object.
                        confSB.Append(txt.Substring(1, txt.Length - 2));
                        if (i < ConfNames.Length - 1)
                        {
                            confSB.Append(",");
                        }
                    }
                    confSB.Append("}");
                    _conf = JSON.Instance.Parse(confSB.ToString()) as fastJSON.JsonObject;
                }
                return _conf;
            }
        }

        /// <summary>
        /// Merge order follows this array, and each name must match a value in ConfObj.Mapping.
        /// </summary>
        public static string[] ConfNames = new string[]
        {
            "equipInf",
            "fmItm",
            "dropItm",
			"gameTalk",
			"taskInfo"
        };
		/// <summary>
		/// Serializes o and replaces the file at path, using the given encoding.
		/// </summary>
		public static void WriteToLocal(JsonObject o,string path,Encoding en)
		{
			string jsonTxt = JSON.Instance.ToJSON(o);
			File.WriteAllText(path,jsonTxt,en);
		}
    }
}
