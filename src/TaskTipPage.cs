/*
 * Shows a short popup describing one task, choosing its text and icon from the task id passed in
 * as page data, and closes itself after a fixed delay.
 */
using HW.UI;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class TaskTipPage : TTUIPage
{ 

    private Text tipText;
    private Image tipImg;

    public TaskTipPage()
        : base(UIType.PopUp, UIMode.DoNothing, UICollider.None)
    {
        uiPath = "taskTipPanel";
    }

    public override void Awake(GameObject go)
    {
        base.Awake(go);
        tipText = Find("tipTxt").GetComponent<Text>();
        tipImg = Find("tipImg").GetComponent<Image>();
    }

    /// <summary>
    /// _data must be a Dictionary&lt;string,int&gt; holding an "id" entry; with anything else the
    /// cast yields null or the lookup fails.
    /// </summary>
    public override void Active()
    {
        base.Active();

        Dictionary<string, int> taskData = _data as Dictionary<string, int>;
        int taskid=taskData["id"];


        // Ids 0 to 7 each set a localized text and an icon; any other id leaves both as they were
        // at the last showing.
        switch (taskid)
        {
            case 0:
                tipImg.sprite = Resources.Load<Sprite>("UI/task/击杀坦克总数");
                tipText.text = MainMenuUICtrl.getContentTxt("255");
                break;
            case 1:
                tipText.text = MainMenuUICtrl.getContentTxt("256");
                tipImg.sprite = Resources.Load<Sprite>("UI/task/在游戏中升到xx级");
                break;
            case 2:
                // For this task the text depends on TaskMgr's current tank model name.
                string mode = Singleton<TaskMgr>.Instance.tankModle;
               
                if (mode != null)
                {
                    // Maps the model names tank1 to tank7 onto 0 to 6 to pick the text; with a
                    // null or unknown name the previous text stays, while the icon is still set.
                    Dictionary<string, int> dic = new Dictionary<string, int>() {
                        { "tank1",0},
                    { "tank2",1},
                    { "tank3",2},
                    { "tank4",3},
                    { "tank5",4},
                    { "tank6",5},
                    { "tank7",6}


                    };
                    int value;
                    if (dic.TryGetValue(mode, out value))
                    {
                        switch (value)
                        {
                            case 0:
                                tipText.text =     MainMenuUICtrl.getContentTxt("262");
                                break;
                            case 1:
                                tipText.text = MainMenuUICtrl.getContentTxt("263");
                                break;
                            case 2:
                                tipText.text = MainMenuUICtrl.getContentTxt("264");
                                break;
                            case 3:
                                tipText.text = MainMenuUICtrl.getContentTxt("265");
                                break;
                            case 4:
                                tipText.text = MainMenuUICtrl.getContentTxt("266");
                                break;
                            case 5:
                                tipText.text = MainMenuUICtrl.getContentTxt("267");
                                break;
                            case 6:
                                tipText.text = MainMenuUICtrl.getContentTxt("268");
                                break;
                            default:
                                break;
                        }

                    }
                    
                }
                tipImg.sprite = Resources.Load<Sprite>("UI/task/使用不同的皮肤游戏");
                break;
            case 3:
                tipText.text = MainMenuUICtrl.getContentTxt("257");
                tipImg.sprite = Resources.Load<Sprite>("UI/task/游戏局数");
                break;
            case 4:
                tipText.text = MainMenuUICtrl.getContentTxt("258");
                tipImg.sprite = Resources.Load<Sprite>("UI/task/升级xx次");
                break;
            case 5:
                tipText.text = MainMenuUICtrl.getContentTxt("259");
                tipImg.sprite = Resources.Load<Sprite>("UI/task/一共发射炮弹");
                break;
            case 6:
                tipText.text = MainMenuUICtrl.getContentTxt("260");
                tipImg.sprite = Resources.Load<Sprite>("UI/task/看x次视频");
                break;
            case 7:
                tipText.text = MainMenuUICtrl.getContentTxt("261");
                tipImg.sprite = Resources.Load<Sprite>("UI/task/进行x次试玩");
                break;
            default:
                break;
        }

        // Closing is scheduled on every activation with a delay of 2, so the tip dismisses itself
        // without any input.
        MonoSingleton<MonoCtl>.Instance.InvokeEvent(() =>
        {
            ClosePage<TaskTipPage>();
        }, 2);

    }
}
