using System;
using System.Collections;
using UnityEngine;
using System.IO;


namespace KxTool
{
    public class KxFile
    {
        public KxFile()
        {
        }
        public enum Type
        {
            XLS,XLSX
        }
        public static Type GetType(string pathFile)
        {
            // The extension is the text after the last dot. With no dot, the whole string is
            // compared.
            string type = pathFile.Substring(pathFile.LastIndexOf(".")+1);
            if (type == "xls" || type == "XLS") return Type.XLS;
            // Only all-lowercase or all-uppercase extensions match. Anything else falls through to
            // XLSX.
            if (type == "xlsx" || type == "XLSX") return Type.XLSX;

            return Type.XLSX;
        }
        public delegate void OnEvent(WWW www);
        /// <summary>
        /// This is a coroutine for StartCoroutine. It overwrites the file at "to" with the
        /// downloaded bytes when the download succeeds, and then calls back (www.error tells a
        /// failure).
        /// </summary>
        public static IEnumerator CopyData(string from,string to, OnEvent callBack)
        {
            WWW www = new WWW(from);
            yield return www;
            if (www.error == null) File.WriteAllBytes(to, www.bytes);
            if (callBack != null)
            { 
                 callBack(www);
            }
        }
        public static IEnumerator LoadData(string pathFile, OnEvent callBack)
        {
            WWW www = new WWW(pathFile);
            yield return www;
            // On failure the callback is invoked too, with www.error set.
            if (callBack != null)
            {
                callBack(www);
            }

        }
    }

}
