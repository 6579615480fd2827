/*
 * Applies the effects of owned attributes to the player and GameManager. Start finds the Player,
 * switches the interaction panel on and off, and runs UpdateAttribution. That method sums the
 * speed and subject bonuses over the owned attributes in AttributeInfo's state list, applies each
 * sum once as a multiplier, and then grants id-specific special effects. isShowMap, discount and
 * GetMomeyPersent hold the results that other classes read afterwards, such as BagControl for the
 * map button and PlotManager for the money amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;
using UnityEngine.UI;

public class InteractionControl : MonoBehaviour
{
    public static InteractionControl _instance;
    
    [HideInInspector]
    public bool isShowMap = false;
    [HideInInspector]
    public float discount = 1;
    /// <summary>
    /// PlotManager multiplies its 1000 money grant by this value; attribute 2015 sets it to 2.
    /// </summary>
    public float GetMomeyPersent = 1;
    // 互动面板
    public InteractionPanel interactionPanel;
    private Player playerGO;

    void Awake()
    {
        _instance = this;
    }

    void Start ()
    {
        playerGO = GameObject.Find("Player").GetComponent<Player>();
        initInteractionPanel();
        UpdateAttribution();
    }

    #region 更新属性

    // 增加最大体力
    public void UpdateMaxVitality(float value)
    {
        GameManager.Instance.UpdateMaxVitality(value);
    }

    //增加最大精力
    public void UpdateMaxSpirit(float value)
    {
        GameManager.Instance.UpdateMaxSpirit(value);
    }
    // 更新角色的移动速度
    public void UpdatePlayerMoveSpeed(float value)
    {
        // Scales the current speed by 1 + value, so a speed of 10 with a value of 0.2 becomes 12.
        playerGO.m_MoveSpeed = playerGO.m_MoveSpeed * (1 + value);
    }

    // 更新学习效率
    private void UpdateLearningEfficiency(SubjectsList sub, float Dvalue)
    {
        // Each subject's efficiency is multiplied by 1 + Dvalue, so a summed bonus of 0 leaves it
        // unchanged. Enum values not listed here do nothing.
        switch (sub)
        {
            case SubjectsList.Chinese:
                GameManager.Instance.ChineseLearningEfficiency *= (1 + Dvalue);
                break;
            case SubjectsList.Math:
                GameManager.Instance.MathLearningEfficiency *= (1 + Dvalue);
                break;
            case SubjectsList.English:
                GameManager.Instance.EnglishLearningEfficiency *= (1 + Dvalue);
                break;
            case SubjectsList.OtherSub:
                GameManager.Instance.OtherSubLearningEfficiency *= (1 + Dvalue);
                break;
        }
    }

    // 更新学习能耗的特殊属性
    private void UpdateLearningEnergyConsumption()
    {
        GameManager.Instance.SubjectVitalityConsumptionDValue = 0.5f;
    }

    // 更新健身效率的特殊属性
    private void UpdateGymEfficiency()
    {
        GameManager.Instance.MaxVitalityGrowthEfficiency = 2;
    }

    // 更新体力和精力属性
    public void UpdateVitalityAndSpiritAttribution(int id)
    {
        AttributeObject ao = AttributeInfo._instance.getAttributeObjectById(id);
        int buffVitality = 0;
        int buffSpirit = 0;
        // Only an owned attribute contributes. Otherwise both maximums are still updated, but by
        // 0.
        if (ao.ishave)
        {
            buffVitality += ao.vitality;
            buffSpirit += ao.spirit;
        }

        UpdateMaxVitality(buffVitality);
        UpdateMaxSpirit(buffSpirit);
    }

    // 属性应用
    public void UpdateAttribution()
    {
        List<int> stateList = AttributeInfo._instance.getAttributeState();
        float speedAddition = 0f;
        float chineseAddition = 0f;
        float mathAddition = 0f;
        float englishAddition = 0f;
        float otherSubAddition = 0f;
        // Bonuses are added together before the multiplication, so two owned attributes of 0.1
        // speed each give a factor of 1.2, not 1.21.
        for (int i = 0; i < stateList.Count; i++)
        {
            AttributeObject ao = AttributeInfo._instance.getAttributeObjectById(stateList[i]);
            if (ao.ishave)
            {
                speedAddition += ao.speed;
                chineseAddition += ao.chinese;
                mathAddition += ao.math;
                englishAddition += ao.english;
                otherSubAddition += ao.otherSub;
            }
        }
        
        UpdatePlayerMoveSpeed(speedAddition);
        UpdateLearningEfficiency(SubjectsList.Chinese, chineseAddition);
        UpdateLearningEfficiency(SubjectsList.Math, mathAddition);
        UpdateLearningEfficiency(SubjectsList.English, englishAddition);
        UpdateLearningEfficiency(SubjectsList.OtherSub, otherSubAddition);
        
        // A second pass applies the special effects once all numeric bonuses are in place.
        for (int i = 0; i < stateList.Count; i++)
        {
            AttributeObject ao = AttributeInfo._instance.getAttributeObjectById(stateList[i]);
            if (ao.ishave)
            {
                GainSpecialStatus(ao);
            }
        }        
    }

    // 特殊属性
    private void GainSpecialStatus(AttributeObject ao)
    {
        if (ao.id == 2003)
        {
            isShowMap = true;
        }
        if (ao.id == 2004)
        {
            // The discount is multiplied rather than assigned, so each call with attribute 2004
            // owned compounds it; two calls leave 0.81.
            discount *= 0.9f;
        }
        if (ao.id == 2013)
        {
            UpdateGymEfficiency();
        }
        if (ao.id == 2014)
        {
            UpdateLearningEnergyConsumption();
        }
        if (ao.id == 2015)
        {
            GetMomeyPersent = 2;
        }
    }
    #endregion

    // 初始化互动界面
    private void initInteractionPanel()
    {
        // Switching the panel on and straight off lets Unity run its Awake once, while the panel
        // ends up hidden.
        interactionPanel.gameObject.SetActive(true);
        interactionPanel.gameObject.SetActive(false);
    }
}
