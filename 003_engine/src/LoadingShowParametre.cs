/*
 * Show parameters carrying two flags, one for a loading message and one for progress, both set
 * from the constructor.
 */
using DG.Tweening;
using engine.unity;
using UnityEngine;

public class LoadingShowParametre : WindowShowParameters
{
    public bool IsShowLoadingMsg = false;
    public bool IsShowProgress = false;

    public LoadingShowParametre(bool _showMsg, bool _showProgress)
    {
        IsShowLoadingMsg = _showMsg;
        IsShowProgress = _showProgress;
    }
}
