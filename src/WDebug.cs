/*
 * Static logging helpers over Unity's Debug, each gated by its own public switch that defaults to
 * true. WLog wraps the joined arguments in rich-text color tags, taking the color from a leading
 * ColorDebug argument if there is one. The error and warning variants join their arguments with
 * "+_+" and add no color.
 */
using UnityEngine;
public class WDebug : MonoBehaviour
{
    public static bool AllowLog = true;
    public static bool AllowLogError = true;
    public static bool AllowLogWarning = true;

    public static void WLog ( params object[] message )
    {
        if ( !AllowLog )
            return ;
        // A leading ColorDebug sets the color and is also printed with the rest; otherwise grey is
        // used. ToString is called on every argument, so none may be null.
        ColorDebug playColor = (message != null && message.Length > 0 && message[0] != null && message[0].GetType() == typeof(ColorDebug)) ? (ColorDebug)message[0] : ColorDebug.灰 ;
        if ( message != null && message.Length > 0 )
        {
            string _Message = string.Empty ;
            for ( int i = 0 ; i < message.Length ; i++ )
            {
                // Each further argument wraps the whole previous text in a new color tag, so tags
                // nest. WLog("A", "B") gives a grey tag around a grey-tagged A followed by 》《B》.
                _Message = ( _Message == string.Empty ) ? "<color=" + GetColorStr(playColor) + ">" + message[i].ToString() + "</color>" : "<color=" + GetColorStr(playColor) + ">" + _Message + "》《" + message[i].ToString() + "》</color>" ;
            }
            Debug.Log(_Message) ;
        }
    }


    public static void WLogError ( params object[] errorMessage )
    {
        if ( !AllowLogError )
            return ;
        if ( errorMessage != null && errorMessage.Length > 0 )
        {
            string _errorMessage = string.Empty ;
            for ( int i = 0 ; i < errorMessage.Length ; i++ )
            {
                // If the text so far is empty, the next argument is joined without a separator.
                // ("a", 1) gives a+_+1, while ("", 1) gives 1.
                _errorMessage = ( _errorMessage == string.Empty ) ? errorMessage[i].ToString() : _errorMessage + "+_+" + errorMessage[i].ToString() ;
            }
            Debug.LogError(_errorMessage) ;
        }
    }

    public static void WLogWarning ( params object[] warningMessage )
    {
        if ( !AllowLogWarning )
            return ;
        if ( warningMessage != null && warningMessage.Length > 0 )
        {
            string _warningMessage = string.Empty ;
            for ( int i = 0 ; i < warningMessage.Length ; i++ )
            {
                _warningMessage = ( _warningMessage == string.Empty ) ? warningMessage[i].ToString() : _warningMessage + "+_+" + warningMessage[i].ToString() ;
            }
            Debug.LogWarning(_warningMessage) ;
        }
    }
    /// <summary>
    /// Maps ColorDebug members to rich-text color names; any member not listed yields an empty
    /// string.
    /// </summary>
    private static string GetColorStr ( ColorDebug colorName )
    {
        string colorStr = string.Empty ;
        switch ( colorName )
        {
            case ColorDebug.白:
                colorStr = "white" ;
                break ;
            case ColorDebug.红:
                colorStr = "red" ;
                break ;
            case ColorDebug.橙:
                colorStr = "orange" ;
                break ;
            case ColorDebug.黄:
                colorStr = "yellow" ;
                break ;
            case ColorDebug.绿:
                colorStr = "green" ;
                break ;
            case ColorDebug.蓝:
                colorStr = "blue" ;
                break ;
            case ColorDebug.紫:
                colorStr = "purple" ;
                break ;
            case ColorDebug.灰:
                colorStr = "grey" ;
                break ;
        }
        return colorStr ;
    }
}
