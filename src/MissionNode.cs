/*
 * Builds missions as a graph of nodes. MissionInit resets a node and, recursively, every node
 * after it; MissionStart activates a node; MissionComplete deactivates it and starts each node in
 * nextNodes, so progress flows along that list. Subclasses hook each step to show guide markers,
 * wait for a parking area or a boarding passenger, place the player's car, pause with a tip while
 * TimeManager.scale is 0, or post MissionComplete. Active targets are added to the game rule's
 * mainTarget or othertarget list and removed on completion. NodeCalculate shows passenger nodes
 * done against total, and NodeStart starts the chain.
 */
using DG.Tweening;
using UnityEngine;

public class MissionNode : MonoBehaviour
{
    /// <summary>
    /// Successors started when this node completes. A node listed by two parents is started once
    /// per parent completion.
    /// </summary>
    public System.Collections.Generic.List<MissionNode> nextNodes = new System.Collections.Generic.List<MissionNode>();
    public bool isActive;
    /// <summary>
    /// Name/value store written by RegisterValue. GetExData overrides add their fields to it, and a
    /// later write to the same name replaces the earlier value.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, object> exData = new System.Collections.Generic.Dictionary<string, object>();

    /// <summary>
    /// Recurses through nextNodes without a visited check, so the graph must not loop back to an
    /// earlier node.
    /// </summary>
    public virtual void MissionInit()
    {
        isActive = false;
        for (int i = 0; i < nextNodes.Count; i++)
        {
            nextNodes[i].MissionInit();
        }
    }

    public virtual void MissionStart()
    {
        isActive = true;
    }

    /// <summary>
    /// Clears isActive before starting successors. An override's code after its base call runs only
    /// after every successor's MissionStart has returned.
    /// </summary>
    public virtual void MissionComplete()
    {
        isActive = false;
        for (int i = 0; i < nextNodes.Count; i++)
        {
            nextNodes[i].MissionStart();
        }
    }

    public virtual void GetExData()
    {
    }

    public void RegisterValue(object value, string name)
    {
        exData[name] = value;
    }
}

/// <summary>
/// 导航节点，显示在小地图上的
/// </summary>
public class GuidePointNode : MissionNode
{
    public GameObject view;
    public bool isOther;
    void Awake()
    {
        Invoke("FreashColor",0.1f);
    }
    /// <summary>
    /// Only side targets are recoloured, red on both the mini-map point and the material.
    /// </summary>
    void FreashColor()
    {
        if (isOther)
        {
            view.GetComponent<MiniMapPoint>().uiColor= Color.red;
            view.GetComponent<Renderer>().material.SetColor("_Color",Color.red);
        }
    }
    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(isOther, "isOther");
    }
    public override void MissionInit()
    {
        base.MissionInit();
        view.SetActive(false);
    }

    /// <summary>
    /// Side targets go to othertarget and main targets to mainTarget. MissionComplete removes the
    /// transform from the same list.
    /// </summary>
    public override void MissionStart()
    {
        base.MissionStart();
        view.SetActive(true);
        if (isOther)
        {
            CarParkGameRule.instanse.ingameMission.othertarget.Add(transform);
        }
        else
        {
            CarParkGameRule.instanse.ingameMission.mainTarget.Add(transform);
        }
    }

    public override void MissionComplete()
    {
        // The marker is hidden before base starts the successors.
        view.SetActive(false);
        base.MissionComplete();
        if (isOther)
        {
            CarParkGameRule.instanse.ingameMission.othertarget.Remove(transform);
        }
        else
        {
            CarParkGameRule.instanse.ingameMission.mainTarget.Remove(transform);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // Completes only while active and only for an object named ParkCube.
        if (isActive)
        {
            if (other.gameObject.name == "ParkCube")
            {
                MissionComplete();
            }
        }
    }
}

/// <summary>
/// Pass-through node: starting it completes it at once, which starts all its successors within the
/// same call.
/// </summary>
public class NoUseNode : MissionNode
{
    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        MissionComplete();
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}

/// <summary>
/// 计算总数类
/// </summary>
public class NodeCalculate : MonoBehaviour
{
    private static NodeCalculate _instance;
    int sum = 0;
    public int currnum = 0;
    public UnityEngine.UI.Text showtext;
    public static NodeCalculate GetInstance
    {
        get
        {
            // Found by a scene search on first access, and stays null if the scene has no
            // NodeCalculate.
            if (_instance == null)
            {
                _instance = FindObjectOfType<NodeCalculate>();
            }
            return _instance;
        }
    }

   
    void Start()
    {
        UpdateShowNode();
    }

    public void SumNode()
    {
        sum++;
        UpdateShowNode();
    }

    public void NodeChange()
    {
        currnum++;
        UpdateShowNode();
    }

    public void UpdateShowNode()
    {
        // Shows done over total; for example, after five passenger nodes are initialised and two
        // completed, it reads 2/5.
        showtext.text = "" + currnum + "/" + sum;
    }
}

public class NodeStart : MissionNode
{
    /// <summary>
    /// Entry point: resets the whole graph reachable from this node, then starts itself.
    /// </summary>
    void Start()
    {
        MissionInit();
        MissionStart();
    }
    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void MissionStart()
    {
        base.MissionStart();
        // Completion runs 0.01 s later through Invoke, so successors are not started inside this
        // Start call.
        Invoke("MissionComplete", 0.01f);
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}

public class ParkVehicleNode : MissionNode
{
    public ParkArea parckAre;
    /// <summary>
    /// Makes sure the delayed completion is scheduled only once, even though Update keeps seeing
    /// succeeded as true.
    /// </summary>
    private bool doOnce = true;
    public override void MissionInit()
    {
        base.MissionInit();
        // The parking area is shown only while this node is active.
        parckAre.gameObject.SetActive(false);
    }

    public override void MissionStart()
    {
        base.MissionStart();
        CarParkGameRule.instanse.ingameMission.mainTarget.Add(transform);
        parckAre.gameObject.SetActive(true);
    }
    void Update()
    {
        if (isActive && doOnce)
        {
            if (parckAre.succeed)
            {
                doOnce = false;
                Invoke("MissionComplete",0.1f);
            }
        }
    }

    public override void MissionComplete()
    {
        parckAre.gameObject.SetActive(false);
        CarParkGameRule.instanse.ingameMission.mainTarget.Remove(transform);
        base.MissionComplete();
    }
}
/// <summary>
/// 假设停车点
/// </summary>
public class PeopleGetOnCarNode : MissionNode
{
    public ParkArea parkArea;
    public DancePeople dancePeople;
    public bool isParkOk = false;
    public bool haveCar;
    public GameObject staticCar;
    //调用乘客的动画，始终能看到你的方向跳舞，剩下的类似其他

    public override void MissionInit()
    {
        base.MissionInit();
        // Each init adds one to the total that NodeCalculate shows, and MissionComplete adds one
        // to its done count.
        NodeCalculate.GetInstance.SumNode();
        parkArea.gameObject.SetActive(false);
        staticCar.SetActive(haveCar);
        staticCar.SetActive(false);
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(haveCar,"haveCar");
    }

    public override void MissionStart()
    {
        base.MissionStart();
        parkArea.gameObject.SetActive(true);
        CarParkGameRule.instanse.ingameMission.mainTarget.Add(transform);
        // After 1 s, and then every 4 s, the passenger reacts to the player's car until isParkOk
        // is set.
        InvokeRepeating("PlayTaxi", 1f,4f);
        // Subscribes to ParkComplete once the node starts. ParkComplete below sets isParkOk, which
        // ends the reactions in PlayTaxi.
        NotificationCenter.DefaultCenter.AddObserver(this,"ParkComplete");
    }

    void ParkComplete(NotificationCenter.Notification note)
    {
        isParkOk = true;
    }
    
    void PlayTaxi()
    {
        if (dancePeople.people != null && isParkOk == false)
        { 
            // Within 30 units the passenger faces the player's car, cheers and plays the taxi call
            // sound; farther away it stands idle.
            if (Vector3.Distance(dancePeople.people.gameObject.transform.position, CarParkGameRule.instanse.userCar.transform.position) < 30f)
            {
                dancePeople.people.transform.LookAt(CarParkGameRule.instanse.userCar.transform);
                dancePeople.people.Play("IdleCheer");
                dancePeople.PlayTaxiAudio();
            }
            else
            {
                dancePeople.people.Play("IdleStand");
            }
        }
    }

    public void Update()
    {
        if (isActive)
        {
            // Completion waits for the passenger to finish boarding, not for the park
            // notification.
            if (dancePeople.peopleGoInOver)
            {
                MissionComplete();
            }
        }
    }

    public override void MissionComplete()
    {
        CarParkGameRule.instanse.ingameMission.mainTarget.Remove(transform);
        NodeCalculate.GetInstance.NodeChange();
        parkArea.gameObject.SetActive(false);
        base.MissionComplete();
    }
}
/// <summary>
/// 设置车的位置
/// </summary>
public class SetCarPositionNode : MissionNode
{
    public GameObject view;
    private RCCCarControllerV2 userCar;
    private Rigidbody userCarRigidbody;
    private WheelCollider[] wheelColliders;
    public bool doOnce = true;
    public override void MissionInit()
    {
        view.SetActive(false);
        base.MissionInit();
    }
    public override void MissionStart()
    {
        base.MissionStart();
    }
    public void Update()
    {
        // Waits until the player's car exists, then moves it once to this node's position and
        // rotation and completes in the same frame.
        if (isActive && CarParkGameRule.instanse.userCar != null && doOnce)
        {
            doOnce = false;
            userCar = CarParkGameRule.instanse.userCar;
            userCarRigidbody = userCar.GetComponent<Rigidbody>();
            userCarRigidbody.isKinematic = true;
            userCar.transform.position = transform.position;
            userCar.transform.eulerAngles = transform.eulerAngles;
            CarSetNotMove();
            MissionComplete();
        }
    }

    /// <summary>
    /// Zeroes velocity and spin so the car arrives at rest, turns physics back on, and disables the
    /// wheel colliders for 0.02 s until Reset re-enables them.
    /// </summary>
    void CarSetNotMove()
    {
        userCarRigidbody.angularVelocity = Vector3.zero;
        userCarRigidbody.velocity = Vector3.zero;
        userCarRigidbody.isKinematic = false;
        wheelColliders = userCar.GetComponentsInChildren<WheelCollider>();
        for (int i = 0; i < wheelColliders.Length; i++)
        {
            wheelColliders[i].enabled = false;
        }
        Invoke("Reset", 0.02f);
    }

    public void Reset()
    {
        for (int i = 0; i < wheelColliders.Length; i++)
        {
            wheelColliders[i].enabled = true;
        }
    }

    public override void MissionComplete()
    {
        base.MissionComplete();
    }
}
/// <summary>
/// 成功节点
/// </summary>
public class SuccessNode : MissionNode
{
    private bool doOnce = true;
    public override void MissionInit()
    {
        base.MissionInit();
    }
    public override void MissionStart()
    {
        base.MissionStart();
        // doOnce keeps a node that is reached by several paths from posting MissionComplete more
        // than once.
        if (doOnce)
        {
            doOnce = false;
            MissionComplete();
        }

    }

    public override void MissionComplete()
    {
        NotificationCenter.DefaultCenter.PostNotification(this,"MissionComplete");
        base.MissionComplete();
    }
}

/// <summary>
/// 关卡内提示节点
/// </summary>
public class TipNode : MissionNode
{
    public bool readOver;
    public GameObject tip;
    public bool used = false;
    public float delayTime = 1f;
    public void Awake()
    {
        // The tip stays hidden from Awake until ShowTip runs.
        tip.SetActive(false);
    }
    public override void MissionInit()
    {
        base.MissionInit();
    }

    public override void GetExData()
    {
        base.GetExData();
        RegisterValue(delayTime,"delayTime");
    }

    public override void MissionStart()
    {
        base.MissionStart();
        // After delayTime, the tip is unparented (the root has no parent), shown, and
        // TimeManager.scale is set to 0. Clicks count only one second later, once ReadOver runs.
        Invoke("ShowTip", delayTime);
    }
    void ShowTip()
    {
        tip.transform.parent = this.transform.root.parent;
        tip.SetActive(true);
        TimeManager.scale = 0;
        DOVirtual.DelayedCall(1, ReadOver);
    }
    void ReadOver()
    {
        readOver = true;
    }
    void Update()
    {
        // Closes on a left click after the one-second guard, and only while the node is still
        // active.
        if (readOver && Input.GetMouseButtonDown(0) && isActive)
        {
            MissionComplete();
        }
    }
    public override void MissionComplete()
    {
        base.MissionComplete();
        tip.SetActive(false);
        used = true;
        // Moves the tip back under this node and restores TimeManager.scale to 1.
        tip.transform.parent = transform;
        TimeManager.scale = 1;
    }
}
