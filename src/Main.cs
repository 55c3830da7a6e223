/*
 * Runs one match scene as a singleton reached through Inst. Awake clears the last winner, builds
 * the id-to-template dictionaries and spawns the opening items, and Update then keeps spawning on
 * cooldowns. Items are cloned from inactive templates into itemsTf and tracked in two live lists
 * that cap spawning. Each item is tied to the spawn point it came from by a 1-based index kept in
 * curHasItemSet until DestoryItem frees it. Thrown items report collisions back here, where skill
 * effects are applied and the item is destroyed. Switches and machines register under a shared id,
 * so hitting a switch reaches the machines with that id, and linked pairs not marked IgnoreLine
 * get a drawn line.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Main : MonoBehaviour
{
    // 最先建立以及销毁的类 (游戏管理器Main类)

    protected static Main instance;
    [SerializeField] protected PlayerBoy playerBoy;
    [SerializeField] protected PlayerEvil playerEvil;

    /// <summary>
    /// Parent for the inactive template copies made in InitItemPrefabDict; spawned items are cloned
    /// from those copies, not from the assets.
    /// </summary>
    [SerializeField] protected Transform prefabsTf;
    [SerializeField] protected Pickable[] pickableItemPrefabs;
    [SerializeField] protected Toy[] toyItemPrefabs;
    /// <summary>
    /// Keyed by ItemId; only entries with ItemId &gt; 0 are added, so an id of 0 never resolves to
    /// a template.
    /// </summary>
    protected Dictionary<int, Pickable> pickableItemPrefabDict;
    protected Dictionary<int, Toy> toyItemPrefabDict;

    [SerializeField] protected Transform itemsTf;
    /// <summary>
    /// Live spawned pickables; its Count is compared with maxPickableItemCount to decide whether
    /// more may spawn, and entries leave only through DestoryItem.
    /// </summary>
    [SerializeField] protected List<Pickable> curPickableItemList = new List<Pickable>();
    [SerializeField] protected List<Toy> curToyItemList = new List<Toy>();
    public List<Sprite> itemSprites; // 物品栏物品图片

    protected Dictionary<int, List<SwitchBase>> switchDict = new Dictionary<int, List<SwitchBase>>();
    protected Dictionary<int, List<MachineBase>> machineDict = new Dictionary<int, List<MachineBase>>();

    // 物品框生成配置
    [SerializeField] protected List<ItemGenPoint> itemGenPoints;
    [SerializeField][Range(0, 30)] protected int maxPickableItemCount = 10;
    [SerializeField][Range(0, 30)] protected int maxToyItemCount = 4;
    [SerializeField][Range(0, 10)] protected float pickableGenCdDurataion = 3f;
    [SerializeField][Range(0, 10)] protected float toyGenCdDurataion = 3f;
    /// <summary>
    /// The stored value is the point's index in itemGenPoints plus one, matching the items'
    /// GenPointId, so 0 can mean the item did not come from a gen point.
    /// </summary>
    protected HashSet<int> curHasItemSet = new HashSet<int>();  // 已有物品的 itemGenPoint 的 id 的集合

    /// <summary>
    /// Pairs a free gen point with its total weight so GameUtils.GetRandom can choose among points
    /// through IRandomWeight.Weight.
    /// </summary>
    public class ItemGenPointWeightSt : IRandomWeight
    {
        // 单条物品框及其权重的数据结构
        public ItemGenPoint itemGenPoint;
        public int weight;
        public int Weight { get => weight; }
    }

    /// <summary>
    /// Reused buffer, cleared at the start of each RandomItemGenToItemId call.
    /// </summary>
    protected List<ItemGenPointWeightSt> tempItemGenPoints = new List<ItemGenPointWeightSt>();  // 暂时临时数组（用于生成依照权重的物品类型中间变量）

    [SerializeField][Range(0, 30)] protected int initPickableItemCount = 2;
    [SerializeField][Range(0, 30)] protected int initToyItemCount = 1;

    /// <summary>
    /// Keeps a reference to every line drawn between switches and machines.
    /// </summary>
    protected List<LineRenderer> lineList = new List<LineRenderer>();
    [SerializeField] protected LineRenderer linePrefab;
    [SerializeField] protected Transform linesTf;

    public static Main Inst { get => instance; }

    protected void RegisterInst()
    {
        instance = this;
    }

    /// <summary>
    /// Order matters: the dictionaries must exist before GenInitRandomItems, because prefab lookup
    /// calls ContainsKey on them. The instance is registered first so Inst is already set while
    /// items are spawned.
    /// </summary>
    protected void Awake()
    {
        GlobalData.ClearWinner();  // 游戏主界面 Awake 时清除上次赢家记录
        RegisterInst();
        InitItemPrefabDict();
        GenInitRandomItems();
        PlacePlayers();
    }

    public PlayerBoy PlayerBoy { get => playerBoy; }
    public PlayerEvil PlayerEvil { get => playerEvil; }

    public void PreRefreshInteractableItems()
    {
        playerBoy.PreRefreshInteractableItems();
    }

    protected void PlacePlayers()
    {
    }

    /// <summary>
    /// Clones each valid prefab once under prefabsTf and deactivates the clone so it sits unseen as
    /// a template. Later Instantiate calls copy these inactive templates, which is why the create
    /// methods reactivate their results. Null entries and ids of 0 or less are skipped. A duplicate
    /// ItemId within one array makes Dictionary.Add throw.
    /// </summary>
    protected void InitItemPrefabDict()
    {
        // 初始化 id-物品预制体 Dict
        pickableItemPrefabDict = new Dictionary<int, Pickable>();
        foreach (Pickable prefab in pickableItemPrefabs)
        {
            if (prefab != null && prefab.ItemId > 0)
            {
                var inst = GameObject.Instantiate(prefab, prefabsTf, false);
                inst.gameObject.SetActive(false);
                pickableItemPrefabDict.Add(inst.ItemId, inst);
            }
        }

        toyItemPrefabDict = new Dictionary<int, Toy>();
        foreach (Toy prefab in toyItemPrefabs)
        {
            if (prefab != null && prefab.ItemId > 0)
            {
                var inst = GameObject.Instantiate(prefab, prefabsTf, false);
                inst.gameObject.SetActive(false);
                toyItemPrefabDict.Add(inst.ItemId, inst);
            }
        }
    }

    /// <summary>
    /// Returns null for an unknown id instead of throwing; the Has checks and the create methods
    /// rely on that null.
    /// </summary>
    protected Pickable GetPickableItemPrefab(int itemId)
    {
        // 根据id拿预制件
        if (pickableItemPrefabDict.ContainsKey(itemId))
        {
            return pickableItemPrefabDict[itemId];
        }
        return null;
    }

    protected Toy GetToyItemPrefab(int itemId)
    {
        // 根据id拿预制件
        if (toyItemPrefabDict.ContainsKey(itemId))
        {
            return toyItemPrefabDict[itemId];
        }
        return null;
    }

    public bool HasPickableItemId(int itemId)
    {
        return GetPickableItemPrefab(itemId) != null;
    }

    public bool HasToyItemId(int itemId)
    {
        return GetToyItemPrefab(itemId) != null;
    }

    /// <summary>
    /// pos is a local position under itemsTf. When the id has no pickable template the result is
    /// null and nothing is added to the live list.
    /// </summary>
    public Pickable CreatePickableInst(int itemId, Vector3 pos)
    {
        // 生成物品的实例
        Pickable pickablePrefab = GetPickableItemPrefab(itemId);
        if (pickablePrefab != null)
        {
            var inst = GameObject.Instantiate(pickablePrefab, itemsTf);
            inst.gameObject.SetActive(true);
            inst.transform.localPosition = pos;
            curPickableItemList.Add(inst);
            return inst;
        }

        return null;
    }

    public Toy CreateToyInst(int itemId, Vector3 pos)
    {
        // 生成物品的实例
        Toy toyPrefab = GetToyItemPrefab(itemId);
        if (toyPrefab != null)
        {
            var inst = GameObject.Instantiate(toyPrefab, itemsTf);
            inst.gameObject.SetActive(true);
            inst.transform.localPosition = pos;
            curToyItemList.Add(inst);
            return inst;
        }

        return null;
    }

    /// <summary>
    /// Same as CreatePickableInst, but forces the Ground state, which enables only the pickup
    /// collider.
    /// </summary>
    public Pickable CreatePickableItem(int itemId, Vector3 pos)
    {
        // 在生成物品的实例的基础上转为可拾取状态
        var pickable = CreatePickableInst(itemId, pos);
        if (pickable != null)
        {
            pickable.SetPickableMode();
        }
        return pickable;
    }

    /// <summary>
    /// Starts the item in the Throwing state with a cleared timer. OnThrow is not called here, so
    /// thrower stays null and no player counts as the thrower.
    /// </summary>
    public Pickable CreateThrowableItem(int itemId, Vector3 pos)
    {
        // 在生成物品的实例的基础上转为投掷状态
        var pickable = CreatePickableInst(itemId, pos);
        if (pickable != null)
        {
            pickable.SetThrowingMode();
        }
        return pickable;
    }

    public Toy CreateToyItem(int itemId, Vector3 pos)
    {
        var toy = CreateToyInst(itemId, pos);
        return toy;
    }

    /// <summary>
    /// Hides the object at once so its triggers stop firing, and destroys it after t seconds. Only
    /// an item still in the live list frees its gen point, so a second call for the same item
    /// changes no counts. Example: an item spawned at itemGenPoints[2] has GenPointId 3, and
    /// removing 3 from curHasItemSet lets that point spawn again.
    /// </summary>
    public void DestoryItem(Pickable item, float t = 0.1f)
    {
        if (curPickableItemList.Contains(item))
        {
            curPickableItemList.Remove(item);
            if (item.GenPointId > 0)
            {
                // 如果该实例是由物品生成框上生成的，则在生成框上删除引用（实际是将物品对应的生成框的 id 移除）
                curHasItemSet.Remove(item.GenPointId);
            }
        }
        item.gameObject.SetActive(false);
        GameObject.Destroy(item.gameObject, t); // 留一点时间
    }

    /// <summary>
    /// Toy counterpart of the method above, with the same list, gen point and delayed-destroy
    /// handling.
    /// </summary>
    public void DestoryItem(Toy item, float t = 0.1f)
    {
        if (curToyItemList.Contains(item))
        {
            curToyItemList.Remove(item);
            if (item.GenPointId > 0)
            {
                // 如果该实例是由物品生成框上生成的，则在生成框上删除引用（实际是将物品对应的生成框的 id 移除）
                curHasItemSet.Remove(item.GenPointId);
            }
        }
        item.gameObject.SetActive(false);
        GameObject.Destroy(item.gameObject, t); // 留一点时间
    }

    /// <summary>
    /// Only pickable templates are looked up, so a toy id leaves itemImage unchanged.
    /// </summary>
    public void SetItemImageById(ItemImage itemImage, int itemId)
    {
        // 从预制体拷贝物品状态图片并应用到外部的物品栏实例中
        Pickable pickablePrefab = GetPickableItemPrefab(itemId);
        if (pickablePrefab != null)
        {
            itemImage.CloneFrom(pickablePrefab.CurItemImage);
        }
    }

    /// <summary>
    /// Items with canHitWall also run the area effect through ItemHitWall, which already applies the
    /// skills to players in range and destroys the item; the direct skills then go only to a struck
    /// player outside that range, and the second DestoryItem call below still runs.
    /// </summary>
    public void ItemHitPlayer(Pickable item, PlayerBase player)
    {
        // 物体触发器碰撞玩家（玩家是被攻击方）
        if (item.canHitWall)
        {
            // 自带爆炸音效和特效，无需物体实例
            ItemHitWall(item);
        }
        // Example: with effectRange 3, a player struck while 3.5 units away is null in
        // GetHitTargets, so IndexOf gives -1 and that player still gets the direct skills.
        if (!item.canHitWall || System.Array.IndexOf(item.GetHitTargets(), player) < 0)
        {
            foreach (var skill in item.SkillEffects)
            {
                // 给最近玩家附加物体的效果
                skill.DoSkill(item, player);
            }
        }
        // The item's transform is still readable after ItemHitWall, because DestoryItem only
        // deactivates the object and delays the actual Destroy.
        FXManager.instance.PlayHitEffect(item.transform.position);
        SoundManager.instance.playHit();
        // 隐藏物体实例，等待销毁
        Main.Inst.DestoryItem(item);
    }

    /// <summary>
    /// Only forwards the hit. The item is not destroyed and Pickable does not count it as a hit, so
    /// it can keep flying.
    /// </summary>
    public void ItemHitOther(Pickable item, IHitable target)
    {
        // 物体触发器碰撞敌方实体（敌方实体是被攻击方）
        target.NormalHit(item);
    }

    /// <summary>
    /// Applies each skill to each player within effectRange and skips the null slots left for
    /// players out of range; with both players in range, each skill runs twice, once per player.
    /// Pickable also calls this when a thrown item comes to rest with regardHitOnStill set.
    /// </summary>
    public void ItemHitWall(Pickable item)
    {
        // 物体触发器碰撞墙壁（墙壁是被攻击方）
        FXManager.instance.PlayExplosionEffect(item.transform.position);
        SoundManager.instance.playExplode();

        var targets = item.GetHitTargets();
        foreach (var target in targets)
        {
            if (target == null)
            {
                continue;
            }
            foreach (var skill in item.SkillEffects)
            {
                // 给最近玩家附加物体的效果
                skill.DoSkill(item, target);
            }
        }
        // 隐藏物体实例，等待销毁
        Main.Inst.DestoryItem(item);
    }

    /// <summary>
    /// Unlike item hits, nothing is destroyed here and no visual effect is played, so the machine
    /// stays in place after striking.
    /// </summary>
    public void FistHitPlayer(FistMachine machine, PlayerBase player)
    {
        // 物体触发器碰撞玩家（玩家是被攻击方）
        SoundManager.instance.playHit();

        foreach (var skill in machine.SkillEffects)
        {
            // 给最近玩家附加物体的效果
            skill.DoSkill(machine, player);
        }
    }

    /// <summary>
    /// Ids of 0 or less are ignored entirely, with no list entry and no lines. A repeat
    /// registration is not added to the list again. Lines are drawn to machines already registered
    /// under the same id, and machines that register later draw their own lines back, so a pair is
    /// linked whichever side registers first.
    /// </summary>
    public void RegisterSwitch(SwitchBase elem)
    {
        var dict = switchDict;
        int id = elem.SwitchId;
        if (id <= 0)
        {
            return;
        }
        if (!dict.ContainsKey(id))
        {
            dict.Add(id, new List<SwitchBase>());
        }
        var list = dict[id];
        if (!list.Contains(elem))
        {
            list.Add(elem);
        }
        CreateLinesForSwitchAndMachine(elem);
    }

    /// <summary>
    /// Mirror of RegisterSwitch keyed by MachineId, which shares its id space with SwitchId.
    /// </summary>
    public void RegisterMachine(MachineBase elem)
    {
        var dict = machineDict;
        int id = elem.MachineId;
        if (id <= 0)
        {
            return;
        }
        if (!dict.ContainsKey(id))
        {
            dict.Add(id, new List<MachineBase>());
        }
        var list = dict[id];
        if (!list.Contains(elem))
        {
            list.Add(elem);
        }
        CreateLinesForSwitchAndMachine(elem);
    }

    public bool TryGetSwitchList(int switchId, out List<SwitchBase> list)
    {
        return switchDict.TryGetValue(switchId, out list);
    }

    /// <summary>
    /// Machines are stored under their MachineId; the parameter name reflects that switches and
    /// machines use the same ids.
    /// </summary>
    public bool TryGetMachineList(int switchId, out List<MachineBase> list)
    {
        return machineDict.TryGetValue(switchId, out list);
    }

    /// <summary>
    /// Flips every machine registered under the id; an unknown id does nothing.
    /// </summary>
    public void OnHitSwitch(int switchId)
    {
        // 收到指定 id 的开关
        if (TryGetMachineList(switchId, out var list))
        {
            foreach (var elem in list)
            {
                elem.ToggleSwitch(switchId);
            }
        }
    }

    /// <summary>
    /// Sets an explicit state on every machine with that id instead of flipping it. The press sound
    /// plays even when no machine matches.
    /// </summary>
    public void ToggleSwitchSet(int switchId, bool state)
    {
        // 收到指定 id 的开关
        Debug.Log(switchId.ToString() + " " + state.ToString());
        SoundManager.instance.playPressed();
        if (TryGetMachineList(switchId, out var list))
        {
            foreach (var elem in list)
            {
                elem.ToggleSwitchSet(switchId, state);
            }
        }
    }

    /// <summary>
    /// Acts as an OR over the WallSwitch entries sharing the id. It returns true as soon as one is
    /// on, and false when none is on, when only other switch types exist, or when the id is
    /// unknown.
    /// </summary>
    public bool AnyWallSwitchStateOn(int switchId)
    {
        // 查询开关状态复合
        if (TryGetSwitchList(switchId, out var list))
        {
            foreach (var elem in list)
            {
                if (elem is WallSwitch)
                {
                    WallSwitch wallSwitch = (WallSwitch)elem;
                    if (wallSwitch.CurrentState)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Chooses a free gen point and an item id for it. A category counts only when it is requested
    /// and its live list is below its cap, and both flags are passed to the point's ItemConfig for
    /// the weight and for the id. Points already holding an item, or whose total weight is 0, are
    /// left out. Example: with 10 pickables alive and maxPickableItemCount 10, validPickable is
    /// false even when pickable is true. When GetRandom returns null the outputs are reset to null
    /// and 0 and the method returns false.
    /// </summary>
    protected bool RandomItemGenToItemId(bool pickable, bool toy, out ItemGenPoint itemGenPoint, out int itemId)
    {
        // 随机选取可以用于生成物品的物品框
        bool validPickable = pickable && curPickableItemList.Count < maxPickableItemCount; // 可投掷数组合法
        bool validToy = toy && curToyItemList.Count < maxToyItemCount; // 可投掷数组合法
        var list = tempItemGenPoints;
        list.Clear();
        for (int i = 0; i < itemGenPoints.Count; i++)
        {
            // Point i is occupied when i + 1 is in the set.
            if (curHasItemSet.Contains(i + 1))
            {
                continue;
            }
            var elem = itemGenPoints[i];  // 选取物品框
            int weight = elem.ItemConfig.GetTotalWeight(validPickable, validToy);
            if (weight > 0)
            {
                list.Add(new ItemGenPointWeightSt()
                {
                    itemGenPoint = elem,
                    weight = weight
                });
            }
        }
        var ts = GameUtils.GetRandom(list);
        if (ts != null)
        {
            itemGenPoint = ts.itemGenPoint;  // 选取物品框
            itemId = itemGenPoint.ItemConfig.RandomItemId(validPickable, validToy);  // 按权重选取物品类型
            return true;
        }
        itemGenPoint = null;
        itemId = 0;
        return false;
    }

    /// <summary>
    /// The item id decides the category, and a pickable template with that id wins over a toy one.
    /// The chosen point is written into the item and into curHasItemSet, so it is skipped until the
    /// item is destroyed. If IndexOf returns -1 the index becomes 0 and the item spawns unmarked.
    /// </summary>
    protected void RandomItemGen(bool pickable = true, bool toy = true)
    {
        if (RandomItemGenToItemId(pickable, toy, out ItemGenPoint itemGenPoint, out int itemId)) // 产生物品 id
        {
            if (itemGenPoint != null && itemId > 0)
            {
                if (HasPickableItemId(itemId))
                {
                    Pickable item = CreatePickableItem(itemId, itemGenPoint.RandomGenPos()); // 产生物品实例

                    // 在选取的物品框上标记（实际上是把这个物品框记录到物品的信息里）
                    int index = itemGenPoints.IndexOf(itemGenPoint) + 1;
                    if (index > 0)
                    {
                        item.SetGenPointId(index); // 表示这个物品是在该物品框上生成
                        curHasItemSet.Add(index); // 如果有生成点占位，[可投掷]物品数 + 1
                    }
                }
                else if (HasToyItemId(itemId))
                {
                    Toy item = CreateToyItem(itemId, itemGenPoint.RandomGenPos()); // 产生物品实例

                    // 在选取的物品框上标记（实际上是把这个物品框记录到物品的信息里）
                    int index = itemGenPoints.IndexOf(itemGenPoint) + 1;
                    if (index > 0)
                    {
                        item.SetGenPointId(index); // 表示这个物品是在该物品框上生成
                        curHasItemSet.Add(index); // 如果有生成点占位，[可投掷]物品数 + 1
                    }
                }
            }
        }
    }

    protected float curPickableGenCdTime = 0f;
    protected float curToyGenCdTime = 0f;

    /// <summary>
    /// Keeps two independent cooldowns, one per category. A timer counts down only while its
    /// category has room and at least one gen point is free; otherwise it is held at its full
    /// duration, so once room opens the next spawn comes one full cooldown later. Example: with
    /// pickableGenCdDurataion 3 at 60 fps, the timer drops about 0.0167 each frame and spawns after
    /// about 3 seconds.
    /// </summary>
    protected void UpdateItemGen(float deltaTime)
    {
        // 生成物品并控制物品生成节奏

        bool validPickable = curPickableItemList.Count < maxPickableItemCount;
        bool validToy = curToyItemList.Count < maxToyItemCount;
        bool validGenPoint = curHasItemSet.Count < itemGenPoints.Count;

        if (validPickable && validGenPoint)
        {
            if (curPickableGenCdTime > 0)
            {
                curPickableGenCdTime -= deltaTime;
            }
            if (curPickableGenCdTime <= 0)
            {
                // Both flags are passed, so this tick may produce either category, as long as that
                // category still has room.
                RandomItemGen(validPickable, validToy);
                curPickableGenCdTime = pickableGenCdDurataion;
            }
        }
        else
        {
            curPickableGenCdTime = pickableGenCdDurataion;
        }

        if (validToy && validGenPoint)
        {
            if (curToyGenCdTime > 0)
            {
                curToyGenCdTime -= deltaTime;
            }
            if (curToyGenCdTime <= 0)
            {
                RandomItemGen(validPickable, validToy);
                curToyGenCdTime = toyGenCdDurataion;
            }
        }
        else
        {
            curToyGenCdTime = toyGenCdDurataion;
        }
    }

    /// <summary>
    /// Spawns the opening items one category at a time without cooldowns; a call spawns nothing
    /// when no point qualifies. Both timers are then set to full, so the first timed spawn waits
    /// one cooldown.
    /// </summary>
    protected void GenInitRandomItems()
    {
        for (int i = 0; i < initPickableItemCount; i++)
        {
            RandomItemGen(true, false);
        }
        for (int i = 0; i < initToyItemCount; i++)
        {
            RandomItemGen(false, true);
        }
        curPickableGenCdTime = pickableGenCdDurataion;
        curToyGenCdTime = toyGenCdDurataion;
    }

    /// <summary>
    /// Builds a two-point segment from a clone of linePrefab under linesTf.
    /// </summary>
    protected void CreateLine(Vector3 startPos, Vector3 endPos)
    {
        var line = GameObject.Instantiate(linePrefab, linesTf);
        line.positionCount = 2;

        line.SetPosition(0, startPos);
        line.SetPosition(1, endPos);
        lineList.Add(line);
    }

    protected void CreateLinesForSwitchAndMachine(SwitchBase elem)
    {
        if (TryGetMachineList(elem.SwitchId, out var list))
        {
            foreach (var machine in list)
            {
                // Skipped when either end sets IgnoreLine.
                if (!elem.IgnoreLine && !machine.IgnoreLine)
                    CreateLine(elem.LinePosTf.position, machine.LinePosTf.position);
            }
        }
    }

    protected void CreateLinesForSwitchAndMachine(MachineBase elem)
    {
        if (TryGetSwitchList(elem.MachineId, out var list))
        {
            foreach (var switchBase in list)
            {
                if (!elem.IgnoreLine && !switchBase.IgnoreLine)
                    CreateLine(elem.LinePosTf.position, switchBase.LinePosTf.position);
            }
        }
    }

    protected void Update()
    {
        UpdateItemGen(Time.deltaTime);
    }
}
