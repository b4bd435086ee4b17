/*
 * Downloads and caches textures for IDownTexture listeners. Requests go through a lazily created
 * singleton that keeps one DownTextureVO per URL. A coroutine rebuilds its work list from entries
 * with pending listeners and loads each image from the disk cache, or else from the network,
 * saving a PNG copy. Loaded textures stay in memory per URL, so later requests for that URL are
 * answered at once.
 */
using UnityEngine ;
using System.Collections ;
using System.Collections.Generic ;
using System.IO ;

/// <summary>
/// 图片下载回调
/// </summary>
public interface IDownTexture
{
    /// <summary>
    /// Checked right before delivery; inactive listeners are dropped without a callback.
    /// </summary>
    bool IsActive () ;
    /// <summary>
    /// Receives null when the URL is empty or loading failed.
    /// </summary>
    void TextureComplete ( string url , Texture2D texture ) ;
}


public class TextureTool : MonoBehaviour
{
    private static TextureTool mInstance ;
    /// <summary>
    /// 数据字典
    /// </summary>
    Dictionary<string , DownTextureVO> dataDic = new Dictionary<string , DownTextureVO>() ;
    /// <summary>
    /// 下载数据队列
    /// </summary>
    List<DownTextureVO> dataList = new List<DownTextureVO>() ;
    /// <summary>
    /// The first use creates a GameObject, and Init starts the download loop there.
    /// </summary>
    private static TextureTool Instance
    {
        get
        {
            if ( mInstance == null )
            {
                mInstance = ( new GameObject("TextureTool") ).AddComponent<TextureTool>() ;
                mInstance.Init() ;
            }
            return mInstance ;
        }
    }
    string path ;

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init ()
    {
        path = Application.persistentDataPath + "/ImageCache/" ;
        WDebug.WLog("ImageCachePath" , path) ;
        if ( !Directory.Exists(path) )
        {
            Directory.CreateDirectory(path) ;
        }
        StartCoroutine(UpdateDown()) ;
    }

    public static void DownTexture ( string url , IDownTexture callback )
    {
        Instance.AddDownTexture(url , callback) ;
    }

    /// <summary>
    /// An empty URL is answered at once with a null texture and is not stored.
    /// </summary>
    private void AddDownTexture ( string url , IDownTexture callback )
    {
        WDebug.WLog("AddDownTexture" , url , callback) ;
        if ( string.IsNullOrEmpty(url) )
        {
            if ( callback != null )
            {
                callback.TextureComplete(url , null) ;
            }
            return ;
        }
        DownTextureVO dataVO ;
        // A repeat URL only adds the listener. If its texture is already in memory it is delivered
        // now; otherwise the loop picks the entry up again.
        if ( dataDic.TryGetValue(url , out dataVO) )
        {
            dataVO.AddCallback(callback) ;
            if ( dataVO.HasTexture )
            {
                dataVO.SendCallback() ;
            }
        }
        else
        {
            // New entries go only into dataDic. UpdateDown copies them into dataList at the end of
            // its current pass, so dataList does not change while the loop yields.
            dataDic.Add(url , new DownTextureVO(path , url , callback)) ;
        }
    }

    IEnumerator UpdateDown ()
    {
        while ( true )
        {
            // Waits one frame per pass, even when nothing is queued.
            yield return 1 ;
            for ( int i = 0 ; i < dataList.Count ; i++ )
            {
                DownTextureVO dataVO = dataList[i] ;
                if ( dataVO.HasTexture )
                {
                    dataVO.SendCallback() ;
                    continue ;
                }
                WWW www = null ;
                Texture2D texture = null ;
                // The cached file is tried first; on a read error the code falls through to the
                // network URL.
                if ( File.Exists(dataVO.Path) )
                {
                    www = new WWW("file://" + dataVO.Path) ;
                    yield return www ;
                    if ( string.IsNullOrEmpty(www.error) )
                    {
                        texture = www.texture ;
                        WDebug.WLog("WWW file Complete") ;
                    }
                    else
                    {
                        www.Dispose() ;
                        www = null ;
                    }
                }
                if ( www == null )
                {
                    WDebug.WLog("WWW www start " + dataVO.Url) ;
                    www = new WWW(dataVO.Url) ;
                    yield return www ;
                    if ( string.IsNullOrEmpty(www.error) )
                    {
                        texture = www.texture ;
                        yield return 1 ;
                        // Saves a PNG copy to the entry's cache file so later loads of this entry
                        // find it on disk.
                        File.WriteAllBytes(dataVO.Path , texture.EncodeToPNG()) ;
                        WDebug.WLog("WWW www Complete") ;
                    }
                    else
                    {
                        WDebug.WLog("WWW www Error ") ;
                    }
                }
                // A failed load passes null. SendCallback still empties the listener list, so the
                // entry is retried only after a new request adds a listener.
                dataVO.SendCallback(texture) ;
                if ( www != null )
                {
                    www.Dispose() ;
                }
            }
            dataList.Clear() ;
            Dictionary<string , DownTextureVO>.Enumerator en = dataDic.GetEnumerator() ;
            while ( en.MoveNext() )
            {
                DownTextureVO dataVO = en.Current.Value ;
                if ( dataVO.HasCallback )
                {
                    dataList.Add(dataVO) ;
                }
            }
        }
    }
}
public class DownTextureVO
{

    private string url ;

    public string Url { get { return url ; } }
    private string path ;
    public string Path { get { return path ; } }
    private Texture2D texture ;
    List<IDownTexture> callbackList = new List<IDownTexture>() ;
    public DownTextureVO ( string path , string url , IDownTexture callback )
    {
        this.url = url ;
        // The cache file name is the URL's hash code appended to the cache directory.
        this.path = path + url.GetHashCode() ;
        AddCallback(callback) ;
    }

    public bool HasCallback { get { return callbackList != null && callbackList.Count > 0 ; } }

    public void AddCallback ( IDownTexture callback )
    {
        if ( callback == null )
        {
            return ;
        }
        // Null listeners and listeners already registered are ignored.
        if ( callbackList.Count == 0 || callbackList.IndexOf(callback) == -1 )
        {
            callbackList.Add(callback) ;
        }
    }

    public bool HasTexture { get { return texture != null ; } }

    public void SendCallback ( Texture2D texture )
    {
        if ( texture != null )
        {
            this.texture = texture ;
        }
        SendCallback() ;
    }

    public void SendCallback ()
    {
        if ( !HasCallback )
        {
            return ;
        }
        // Listeners are moved to sendList and the live list is cleared before they are called. A
        // listener that requests again inside TextureComplete is therefore queued for later and
        // not called a second time in this loop.
        sendList.Clear() ;
        sendList.AddRange(callbackList) ;
        callbackList.Clear() ;
        for ( int i = 0 ; i < sendList.Count ; i++ )
        {
            IDownTexture callback = sendList[i] ;
            if ( callback != null && callback.IsActive() )
            {
                callback.TextureComplete(url , texture) ;
            }
        }
    }
    List<IDownTexture> sendList = new List<IDownTexture>() ;
}
