/*
 * Shows a reward screen for a bonus result with no fader and outside touches disabled. A top row
 * of up to three cells lists the bonus's own drop list, and a bottom row of up to six cells lists
 * a separate drop map passed in the show parameters. Show loads the window and passes the
 * parameters to InternalShow. OnShow then records the live instance, reads the parameters, fills
 * both rows, adjusts the layout for shorter screens and plays a sound. The instance is set in
 * OnShow and cleared in OnHide, and Show does nothing while it is set.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Carries the bonus result for the top row and an id-to-count map for the bottom row. Ids follow
/// the GoldBarResultItem rule: positive for items, negated money types otherwise.
/// </summary>
public class GoldBarResultWindowParameters: engine.unity.WindowShowParameters
{
    public BonusResult result;
    /// <summary>
    /// The constructor always replaces this empty map with the caller's map.
    /// </summary>
    public Dictionary<int, int> drop = new Dictionary<int, int>();
    public GoldBarResultWindowParameters(BonusResult bonusResult, Dictionary<int, int> dropMap)
    {
        result = bonusResult;
        drop = dropMap;
    }
}

[engine.unity.GameWindowParams(engine.unity.BaseGameWindowType.GoldBarResultWindow)]
public class GoldBarResultWindow: engine.unity.BaseGameWindow
{
    /// <summary>
    /// Set in OnShow and cleared in OnHide. Show refuses to load another window while it is
    /// non-null.
    /// </summary>
    private static GoldBarResultWindow _instance = null;
    public static GoldBarResultWindow Get
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// True only while a window is registered and reports itself shown, so HideWindow with no open
    /// window does nothing.
    /// </summary>
    public static bool IsShowWindow
    {
        get
        {
            return _instance != null && _instance.IsShow;
        }
    }

    public GameObject resultContainer;
    public GameObject resultContainer2;
    public GameObject pers;
    public GameObject glow;
    public GameObject glowLow;
    public GameObject buttonOk;
    public UILabel title;
    
    private GoldBarResultWindowParameters prms;
    
    /// <summary>
    /// Top-row cells indexed 0 to 2 by ShowResult. The list must hold as many cells as that method
    /// fills.
    /// </summary>
    public List<GoldBarResultItem> results = new List<GoldBarResultItem>();
    /// <summary>
    /// Bottom-row cells. ShowResult2 touches indexes 0 to 5, so six entries are expected.
    /// </summary>
    public List<GoldBarResultItem> results2 = new List<GoldBarResultItem>();
    
    public GoldBarResultWindow()
    {
        
    }
    
    /// <summary>
    /// The parameters go to InternalShow. OnShow reads them back through ShowParams and fills the
    /// rows only when they are GoldBarResultWindowParameters.
    /// </summary>
    public static void Show(GoldBarResultWindowParameters prms = null)
    {
        if(_instance != null)
        {
            return;
        }

        var window = engine.unity.BaseWindow.Load("GoldBarResultWindow") as GoldBarResultWindow;

        // Outside touches are ignored, so closing is left to the OK handler or HideWindow.
        window.Params.needFader = false;
        window.Params.allowTouchOutside = false;
        window.Params.queueType = engine.unity.WindowQueue.Type.New;
        
        //инициализируем и показываем
        window.InternalShow(prms);
    }
    
    public static void HideWindow()
    {
        if(!IsShowWindow)
        {
            return;
        }
        
        _instance.Hide();
    }
    
    public override void OnShow()
    {
        base.OnShow();
        
        // Registered here rather than in Show, so IsShowWindow and the Show guard see the window
        // only once showing has begun.
        _instance = this;

        if(ShowParams != null)
        {
            // The as cast yields null for any other parameter type, which skips both fill methods
            // below.
            prms = ShowParams as GoldBarResultWindowParameters;
        }
        
        if (prms != null)
        {
            ShowResult();
            ShowResult2();
        }

        ScreenResolutionProcess();
        
        SoundsController.Play(AudioEvent.POKEMON_RESULT_WINDOW);
    }
    
    /// <summary>
    /// Fills up to three top cells from the bonus's drop list in enumeration order, then positions
    /// them by count. One cell goes to x 0, two go to -200 and 200, and three go to -360, 0 and
    /// 360, with unused cells hidden. With an empty list no cell is moved or hidden.
    /// </summary>
    public void ShowResult()
    {
        var bonusResult = prms.result;
        Dictionary<int, int> drop = bonusResult.GetDropList();
        
        int i = 0;
        foreach(var pair in drop)
        {
            // Entries beyond the third are ignored.
            if(i==3)
                break;
            
            results[i].Init(pair.Key, pair.Value);
            i++;
        }

        //переносим на свои места
        if(i==1)
        {
            results[1].gameObject.SetActive(false);
            results[2].gameObject.SetActive(false);
            Vector3 pos = results[0].transform.localPosition;
            pos.x = 0;
            results[0].transform.localPosition=pos;
        }
        
        //2 элемента
        if(i==2)
        {
            results[2].gameObject.SetActive(false);
            Vector3 pos = results[0].transform.localPosition;
            pos.x = -200;
            results[0].transform.localPosition=pos;
            
            pos = results[1].transform.localPosition;
            pos.x = 200;
            results[1].transform.localPosition=pos;
        }
        
        //3 элемента
        if(i==3)
        {
            Vector3 pos = results[0].transform.localPosition;
            pos.x = -360;
            results[0].transform.localPosition=pos;
            
            pos = results[1].transform.localPosition;
            pos.x = 0;
            results[1].transform.localPosition=pos;
            
            pos = results[2].transform.localPosition;
            pos.x = 360;
            results[2].transform.localPosition=pos;
        }
    }
    
    
    /// <summary>
    /// Fills up to six bottom cells from prms.drop and hides the rest. It then gives the shown
    /// cells to the container's ObjectHorizontalPositioner, with one gap per cell chosen by how
    /// many are shown.
    /// </summary>
    public void ShowResult2()
    {
        Dictionary<int, int> drop = prms.drop;
        
        int i = 0;
        foreach(var pair in drop)
        {
            if(i == 6)
                break;
            
            results2[i].Init(pair.Key, pair.Value);
            i++;
        }
        
        int last = i;
        // Cells from the filled count up to index 5 are hidden, so an empty map hides all six.
        for(int j=last; j<6; j++)
        {
            results2[j].gameObject.SetActive(false);
        }
        
        ObjectHorizontalPositioner positioner = resultContainer2.GetComponent<ObjectHorizontalPositioner>();
        // New arrays sized to the shown count replace whatever the positioner held before.
        positioner.objects = new GameObject[last];
        positioner.distance = new int[last];
        
        // The gap shrinks as cells are added: two cells get 200, three 150, four 100, five 30,
        // while one or six cells keep 0.
        int distance = 0;
        if (last == 2) distance = 200;//distance between two elements
        if (last == 3) distance = 150;
        if (last == 4) distance = 100;
        if (last == 5) distance = 30;
        
        for(int j=0; j<last; j++)
        {
            positioner.objects[j] = results2[j].gameObject;
            positioner.distance[j] = distance;
        }
        //distance from last to right side
        if (last > 0)
            positioner.distance[last-1] = 0;
    }


    /// <summary>
    /// Chooses one of three layouts by the height-to-width ratio. At 16:9 or taller the prefab
    /// layout stays. From 1.6 up to 16:9 the containers, title, button, character and both glows
    /// move. From 4:3 up to 1.6 the elements also move and the containers and title are scaled
    /// down. Below 4:3 nothing changes.
    /// </summary>
    private void ScreenResolutionProcess()
    {
        // Height over width, so portrait screens give values above 1. A 1080 by 1920 screen gives
        // exactly 16/9 and keeps the default layout.
        float ratio = (float)Screen.height / Screen.width;
        if(ratio >= 16.0f / 9.0f)
        {
            //not resized
        }
        else if(ratio >= 1.6f)
        {
            //some reduce
            Vector3 pos = resultContainer.transform.localPosition;
            pos.y = 70;
            resultContainer.transform.localPosition = pos;

            pos = resultContainer2.transform.localPosition;
            pos.y = 472;
            resultContainer2.transform.localPosition = pos;


            pos = title.transform.localPosition;
            pos.y = 762;
            title.transform.localPosition = pos;


            pos = buttonOk.transform.localPosition;
            pos.y = -764;
            buttonOk.transform.localPosition = pos;

            pos = pers.transform.localPosition;
            pos.y = -580;
            pers.transform.localPosition = pos;

            pos = glowLow.transform.localPosition;
            pos.y = -658;
            glowLow.transform.localPosition = pos;

            pos = glow.transform.localPosition;
            pos.y = -396;
            glow.transform.localPosition = pos;
        }
        else if(ratio >= 1.3333334f)
        {
            //some more reduce
            Vector3 pos = resultContainer.transform.localPosition;
            pos.y = 410;
            resultContainer.transform.localPosition = pos;
            resultContainer.transform.localScale = new Vector3(0.82f, 0.82f, 0.82f);

            pos = resultContainer2.transform.localPosition;
            pos.y = 100;
            resultContainer2.transform.localPosition = pos;
            resultContainer2.transform.localScale = new Vector3(0.82f, 0.82f, 0.82f);


            title.transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);

            pos = title.transform.localPosition;
            pos.y = 648;
            title.transform.localPosition = pos;


            pos = buttonOk.transform.localPosition;
            pos.y = -633;
            buttonOk.transform.localPosition = pos;

            pos = pers.transform.localPosition;
            pos.y = -547;
            pers.transform.localPosition = pos;

            pos = glowLow.transform.localPosition;
            pos.y = -617;
            glowLow.transform.localPosition = pos;
        }
    }

    public override void OnHide()
    {
        // Cleared before the base hide runs, so a later Show can load a fresh window.
        _instance = null;
        base.OnHide();
    }

    public void OnCompleteClick()
    {
        // Hides this window first and then brings up the map screen.
        Hide();
        MapScreen.Get.Show();
    }
}
