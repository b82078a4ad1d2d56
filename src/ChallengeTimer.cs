using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SolroTix;
using System;
using DG.Tweening;

public class ChallengeTimer : SingletonMonobehaviour<ChallengeTimer> {
  [SerializeField]
  private AbstractUGUIText timerText;
  [SerializeField]
  private GameObject timerUI;
  [SerializeField]
  private GameObject countDownUI;
  [SerializeField]
  private AbstractUGUIText countDownText;
  [SerializeField]
  private GameObject levelText;
  public bool IsPose;

  private float timer;
  private float elapsedTime;

  public void OnStart(){
    this.IsPose = false;
    #if ZENTANO_DEBUG
    Debug.Log("TimerStart");
    #endif
    this.levelText.SetActive(false);
    InGameUIManager.Instance.ChallengeTimerText.DOFade(1, 0.15f);
    this.StartCoroutine(this.StartCountDown());
  }

  public void OnClear(){
    this.IsPose = false;
    #if ZENTANO_DEBUG
    Debug.Log("TimerClear");
    #endif
    InGameUIManager.Instance.ChallengeTimerText.DOFade(0, 0.15f);
    this.StopAllCoroutines();
  }

  private void OnEndTimer(){
    ChallengeManager.Instance.FailedChallengeMode();
  }

 private IEnumerator StartCountDown(){
   this.timerUI.SetActive(false);
   this.countDownUI.SetActive(true);
   var roll = UnityEngine.Random.Range(0, 100);
   for (int i = 3; i > 0; i--)
   {
     this.countDownText.text.text = i.ToString();
     if(i is 3){
       AudioManager.Instance.Play("challenge_count", 0);
     }
     if(i is 2){
       AudioManager.Instance.Play("challenge_count", 1);
     }
     if(i is 1){
       if(roll < 10){
         AudioManager.Instance.Play("challenge_count", 3);
       }
       else{
         if(UnityEngine.Random.Range(0, 100) < 70){
           AudioManager.Instance.Play("challenge_count", 2);
         }
       }
     }
     yield return new WaitForSeconds(1);
   }
   this.levelText.SetActive(true);
   this.timerUI.SetActive(true);
   this.countDownUI.SetActive(false);
   this.timer = ChallengeManager.Instance.CurrentData.TargetClearTime;
   this.elapsedTime = 0;
   this.StartCoroutine(this.UpdateTimer());
 }

  private IEnumerator UpdateTimer(){
    while(true){
      while(this.IsPose){
        yield return null;
      }
      if(ChallengeManager.Instance.IsChallengeMode){
        elapsedTime += Time.deltaTime;
      }
      float time = Math.Max(this.timer - elapsedTime, 0.00f);
      float second = Mathf.Floor(time);
      float miriSecond = Mathf.FloorToInt((time - second) * 100);
      timerText.text.text = ((second is 0) ? "0:00" : ((second < 10) ? "0:0" + second : "0:" + second )) + "." + miriSecond.ToString("00");
      if(time <= 0.00f)
      {
        this.OnEndTimer();
        yield break;
      }
      yield return null;
    }
  }

  /// <summary>
  /// The timer that ran out runs on with the time added.
  /// </summary>
  public void AddExtraTime(float time){
    this.timer += time;
    InGameUIManager.Instance.ChallengeTimerText.DOFade(1, 0.15f);
    this.StartCoroutine(this.UpdateTimer());
  }

  public float GetElapsedTime(){
    return this.elapsedTime;
  }

  public static ChallengeTimer GetInstance(){
    return Instance;
  }

  public void Pose(){
    this.IsPose = true;
  }

  public void UnPose(){
    if(!this.IsPose){
      return;
    }
    this.IsPose = false;
    InGameUIManager.Instance.ChallengeTimerText.DOFade(1, 0.15f);
    AudioManager.Instance.Resume();
  }
}
