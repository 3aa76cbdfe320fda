using UnityEngine;
using System.Collections;

/// <summary>文件读取工具
/// <para>旧文件格式处理,xls/xlsx</para></summary>
public class KxFile  {

    /// <summary>读取回调函数定义</summary>
    public delegate void OnEvent(WWW www);

    public enum Type {
        /// <summary>97-03格式</summary>
        XLS,
        /// <summary>07格式</summary>
        XLSX,
    }

    /// <summary>获取文件类型</summary>
    public static Type GetType( string pathFile ) {
        // With no dot, LastIndexOf gives -1 and the whole path is compared as the extension.
        string strType = pathFile.Substring( pathFile.LastIndexOf(".") + 1 );
        if ( strType == "xls" || strType == "XLS" ) {
            return Type.XLS;
        } else if ( strType == "xlsx" || strType == "XLSX" ) {
            return Type.XLSX;
        } else {
            // Any unrecognised or mixed-case extension, such as "Xls", falls back to XLSX.
            return Type.XLSX;
        }
    }

    /// <summary>拷贝文件到可读写的目标路径</summary>
    public static IEnumerator CopyData( string from, string to, OnEvent callBack ) {
        WWW w = new WWW( from );
        yield return w;
        // On a load error the target file is not written; callBack is called either way, with
        // w.error set on a failure.
        if (w.error == null) {
            System.IO.File.WriteAllBytes( to, w.bytes );
        }
        if (callBack != null) {
            callBack(w);
        }
    }

    /// <summary>载入数据</summary>
    public static IEnumerator LoadData( string pathFile, OnEvent callBack ) {
        WWW w = new WWW( pathFile );
        yield return w;
        // On a load error callBack is called too, with w.error set.
        if (callBack != null) {
            callBack(w);
        }
    }
}
