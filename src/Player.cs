/*
 * Holds the player's stats and moves the character sideways. Awake loads the stats from
 * PlayerPrefs keys and sets the static instance, and Start caches the Animator and Transform. Each
 * frame, Update sets the move speed from WorldTimer.GameSpeed. While boolMove is true, FixedUpdate
 * moves the player from the horizontal axis and from a held press in the outer two fifths of the
 * screen, setting the WalkDir animator value to the direction. Other classes read intBag,
 * VitalityMax, SpiritMax and the money and subject values directly.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    /// <summary>
    /// The instance is assigned in Awake, so it is available before any Start method in the loaded
    /// scene runs.
    /// </summary>
    public static Player _instance;
 
    public enum PlayerState
    {
        Idle,
        Walk,
        Study
    }
 
    #region 属性参数
    [Header("属性")]
    [SerializeField][Tooltip("名字:")]
    private string strName;
    [SerializeField][Tooltip("性别")]
    private string strSex;
    [SerializeField][Tooltip("年龄")]
    private int intAge;
    [SerializeField][Tooltip("金钱")]
    private int intMoney;
    [SerializeField][Tooltip("体力")]
    private float floatVitality;
    public float VitalityMax;
    [SerializeField][Tooltip("精力")]
    private float floatSpirit;
    public float SpiritMax;
    [SerializeField][Tooltip("智力")]
    private float floatIntelligence;
    [SerializeField][Tooltip("人品")]
    private float floatLucky;

    public string StrName { get => strName; set => strName = value; }
    public string StrSex { get => strSex; set => strSex = value; }
    public int IntAge { get => intAge; set => intAge = value; }
    public float FloatVitality { get => floatVitality; set => floatVitality = value; }
    public float FloatSpirit { get => floatSpirit; set => floatSpirit = value; }
    public float FloatIntelligence { get => floatIntelligence; set => floatIntelligence = value; }
    public float FloatLucky { get => floatLucky; set => floatLucky = value; }

    [Space(5)]

    [Header("科目")]
    [Tooltip("语文")]
    public float floatChinese;
    [Tooltip("数学")]
    public float floatMath;
    [Tooltip("外语")]
    public float floatEnglish;
    [Tooltip("其他三科")]
    public float OtherSub;

    [Space(5)]
    [Header("背包")]
    [Tooltip("背包空间")]
    public int intBag;
    public int intSkillPoints;

    private Animator playerAnimator;
    private Transform m_Transform;
    #endregion

    #region 角色状态
    private PlayerState state;
    #endregion
	
    #region 移动属性
    [Space(5)]
    [Header("移动属性")]
    [SerializeField][Tooltip("移动速度")]
    public float m_MoveSpeed = 10f;

    [SerializeField]
    [Tooltip("是否移动")]
    public bool boolMove = true;

    public bool BoolMove { get => boolMove; set => boolMove = value; }
    #endregion

    public int IntMoney { get => intMoney; set => intMoney = value; }
    #region 函数
    private void Awake()
    {
        Init();
    }

    void Init()
    {
        _instance = this;
        // Each value is read once at Awake from its own PlayerPrefs key; nothing in this class
        // writes the values back.
        strName = PlayerPrefs.GetString("Player_Name");
        strSex = PlayerPrefs.GetString("Player_Sex");
        intAge = PlayerPrefs.GetInt("Player_Age");
        intMoney = PlayerPrefs.GetInt("Player_Money");
        floatVitality = PlayerPrefs.GetFloat("Player_Vitality");
        VitalityMax = PlayerPrefs.GetFloat("Player_Vitality_Max");
        floatSpirit = PlayerPrefs.GetFloat("Player_Spirit");
        SpiritMax = PlayerPrefs.GetFloat("Player_Spirit_Max");
        floatIntelligence = PlayerPrefs.GetFloat("Player_Intelligence");
        floatLucky = PlayerPrefs.GetFloat("Player_Lucky");
        floatChinese = PlayerPrefs.GetFloat("Player_Subject_Chinese");
        floatMath = PlayerPrefs.GetFloat("Player_Subject_Math");
        floatEnglish = PlayerPrefs.GetFloat("Player_Subject_English");
        OtherSub = PlayerPrefs.GetFloat("Player_Subject_OtherSub");
        intBag = PlayerPrefs.GetInt("Player_Bag");
        intSkillPoints = PlayerPrefs.GetInt("Player_SkillPoints");
    }

    void Start()
    {
        playerAnimator = GetComponent<Animator>();
        m_Transform = GetComponent<Transform>();
    }

    private void Update()
    {
        // GameSpeed is compared for exact equality, so only these three values change the speed.
        if (WorldTimer.GameSpeed == 20)
        {
            m_MoveSpeed = 10f;
        }
        else if (WorldTimer.GameSpeed == 40)
        {
            m_MoveSpeed = 12f;
        }
        else if (WorldTimer.GameSpeed == 100)
        {
            m_MoveSpeed = 15f;
        }
        // A release is seen for one frame only, which may run no physics step, so it is read here.
        if (boolMove && Input.GetMouseButtonUp(0))
        {
            playerAnimator.SetInteger("WalkDir", 0);
        }
    }

    private void FixedUpdate()
    {
        if (boolMove)
        {
            // The animator speed is reset to 1 on every physics step while movement is allowed.
            playerAnimator.speed = 1;
            Move();
            Clicked();
        }
    }
    #region 人物移动
    private void Move()
    {
        float direction = Input.GetAxis("Horizontal");
        // A dead zone of 0.5 ignores small axis values. The analog value is passed on, so 0.8
        // moves at 0.8 of full speed, while the cast to int in MovePlayer sets WalkDir to 0 for
        // any value whose size is below 1.
        if (direction > 0.5 || direction < -0.5)
        {
            MovePlayer(direction);
        }
    }

    private void Clicked()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 position = Input.mousePosition;
            // A press over UI is ignored, so tapping buttons does not make the player walk.
            if (CommonTool.TouchUI.IsPointerOverGameObject())
            {
                return;
            }
            else if (position.x > Screen.width * 3 / 5)
            {
                MovePlayer(1f);
            }
            else if (position.x < Screen.width * 2 / 5)
            {
                MovePlayer(-1f);
            }
        }
    }

    // 人物移动
    private void MovePlayer(float direction)
    {
        // Translate works in local space by default, so the movement runs along the player's own x
        // axis. It is scaled by deltaTime, which inside FixedUpdate is the fixed step.
        m_Transform.Translate(new Vector3(direction, 0, 0) * m_MoveSpeed * Time.deltaTime);
        playerAnimator.SetInteger("WalkDir", (int)direction);
    }

    /// <summary>
    /// Lets other code set WalkDir directly, for example to 0, the value Update sets when the mouse
    /// button is released.
    /// </summary>
    public void changeAnimator(int number)
    {
        playerAnimator.SetInteger("WalkDir", number);
    }
    #endregion
    #endregion
}
