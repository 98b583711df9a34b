/*
 * Routes the Android back key, which arrives as Escape, to registered receivers. Update catches
 * the key release, and ProcessBackKey offers it to a snapshot of the receivers, newest first,
 * until one returns true. Presses within 500 ms of the last handled one are ignored. Exceptions
 * from receivers are logged, and the isUpdate guard is always reset afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using LordeTec;

// Android Key System init
public class AndroidKey : MonoSingleton<AndroidKey>
{
    long lastProcessedTick = 0;
    bool isUpdate = true;
    /// <summary>
    /// Register skips duplicates, so each receiver appears at most once, and later registrations
    /// are asked first.
    /// </summary>
    private List<AndroidKeyReceiver> receiverList = new List<AndroidKeyReceiver>();

    public void Initialize()
    {

    }

    public void Register(AndroidKeyReceiver receiver)
    {
        if (receiverList.Contains(receiver) == false)
        {
            receiverList.Add(receiver);
        }
    }

    public void Unregister(AndroidKeyReceiver receiver)
    {
        receiverList.Remove(receiver);
    }

    public bool IsChartBoostBackButtonBlock { get; set; }

    bool IsBackKeyBlocked()
    {                                     
        return false;
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            try
            {
                ProcessBackKey();
            }
            catch (ObjectDisposedException e)
            {
                LogFile.Write("ObjectDisposedException occurred while processing back key " + e.ToString());
            }
            catch (Exception e)
            {
                LogFile.Write("Exception occurred while processing back key " + e.ToString());        
            }
            finally
            {
                isUpdate = true;
            }
        }
    }

    void ProcessBackKey()
    {
        if (IsBackKeyBlocked() == false && isUpdate)
        {
            isUpdate = false;

            long term = Environment.TickCount - lastProcessedTick;

            // Debounce example: with the last handled press at tick 1000, a press at 1300 (term
            // 300) is ignored and a press at 1600 (term 600) is handled.
            if (term > 500)
            {
                lastProcessedTick = Environment.TickCount;

                // send to stage
                List<AndroidKeyReceiver> findList = new List<AndroidKeyReceiver>(receiverList);

                for (int index = findList.Count - 1; index >= 0; --index)
                {
                    if (findList[index] == null)
                        continue;

                    // A copy is walked so receivers can register or unregister during the walk;
                    // entries removed from the live list meanwhile are skipped.
                    if (receiverList.Contains(findList[index]) == false)
                        continue;

                    if (findList[index].PushedAndroidBackButton())
                    {
                        break;
                    }
                }
                findList = null;
            }
            isUpdate = true;
        }
    }

    bool IsLoading()
    {
        return false;
    }

    void Awake()
    {
        LogFile.Register(this);
        LogFile.SetConsoleView(this, true);
    }

    void OnDestroy() 
    {
        LogFile.Unregister(this);
    }
}
