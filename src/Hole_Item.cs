/*
 * Holds one grid slot of the merge board and handles items dropped onto it. Each slot saves the
 * level of the item it holds in PlayerPrefs under a key built from m_index, with 0 meaning empty,
 * and rebuilds that item on Start. Dropping onto an item of equal level merges the two into the
 * next level, plays a short knife animation and may raise the shop's top level. Unequal levels
 * swap slots, and a drop onto an empty slot just moves the item there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class Hole_Item : MonoBehaviour, IDropHandler
{
  /// <summary>
  /// Each slot needs its own value here, since it forms the storage key.
  /// </summary>
  public  int m_index;
    /// <summary>
    /// Reading a missing key first stores 0. Every write calls PlayerPrefs.Save so the board
    /// survives a quit.
    /// </summary>
    public int item_Index
    {
        get
        {
            if (!PlayerPrefs.HasKey("Hole_ItemIndex" + m_index))
            {
                PlayerPrefs.SetInt("Hole_ItemIndex" + m_index, 0);
            }
            return PlayerPrefs.GetInt("Hole_ItemIndex" + m_index);
        }
        set
        {
            PlayerPrefs.SetInt("Hole_ItemIndex" + m_index, value);
            PlayerPrefs.Save();
        }


    }

    // Start is called before the first frame update
    void Start()
    {

        OnDataRead();
    }

    public void OnDrop(PointerEventData eventData)
    {
        //拖拽到的gameobject
        GameObject drag = eventData.pointerDrag;

        // The raycast hit decides the case. A name containing sy_item is an item and one
        // containing Hole_item is a slot; any other hit does nothing.
        GameObject Drop = eventData.pointerCurrentRaycast.gameObject;
        Transform drag_Trans = drag.transform;
        //判断对面的位置是否为空，箭直接放在上边

        Transform drop_Trans;
        //判断碰撞到的是否是tt，合成类
        if (Drop.name.Contains("sy_item"))
        {
            drop_Trans = Drop.transform;


            //判断值是否相等

            if (drop_Trans.GetComponent<Sythetic_Item>().m_Index == drag_Trans.GetComponent<Sythetic_Item>().m_Index)
            {
                // On a merge the target item goes up one level and its slot stores the new level.
                // For example, two level-3 items make one level-4 item.
                drop_Trans.GetComponent<Sythetic_Item>().m_Index += 1;
                drop_Trans.GetComponent<Sythetic_Item>().OnIndexChange();
                drop_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drop_Trans.GetComponent<Sythetic_Item>().m_Index;

                //销毁自己
                drop_Trans.gameObject.SetActive(false);
                // The dragged item's old slot is cleared before the item is destroyed, while its
                // parent field can still be read.
                drag_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = 0;
                //删除拖动到的
               
                DestroyImmediate(drag_Trans.gameObject);


                // The target stays hidden until the CreatKnife animation ends and turns it back
                // on. The coroutine runs on this slot.
                StartCoroutine(CreatKnife(drop_Trans.GetComponent<Sythetic_Item>().m_Index, transform, drop_Trans.gameObject));




                //进行动画显示





                //更新ShopPan的数据
                if (drop_Trans.GetComponent<Sythetic_Item>().m_Index > ShopDataManager.GetInstance().CurMaxLevel)
                {
                    // A new record level also becomes the shop selection and the preview. The shop
                    // and the buy counters are refreshed too.
                    ShopDataManager.GetInstance().CurMaxLevel = drop_Trans.GetComponent<Sythetic_Item>().m_Index;
                    ShopDataManager.GetInstance().CurSelect = ShopDataManager.GetInstance().CurMaxLevel;
                    print("                //更新最大等级" + ShopDataManager.GetInstance().CurMaxLevel);
                    FindObjectOfType<ShopDataManager>().changeKnife();
                    FindObjectOfType<SytheticManager>().BuyItemPointCount();

                    //且切换预览
                    FindObjectOfType<SelectKnife>().curPreView = ShopDataManager.GetInstance().CurMaxLevel;
                }





                Debug.Log("MyLog: Hole_Item OnDrop 2");
                // Every successful merge requests an interstitial ad.
                SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, 2, "");

            }
            else
            {
                //改变坐标
                drop_Trans.SetParent(drag_Trans.GetComponent<Sythetic_Item>().parent);
                // Both SetParent calls read the parent fields before they are reassigned, so each
                // item goes to the other's old slot. Assigning the fields first would send both
                // items to the same slot.
                drag_Trans.SetParent(drop_Trans.GetComponent<Sythetic_Item>().parent);

                //赋值父类
                drop_Trans.GetComponent<Sythetic_Item>().parent = drop_Trans.parent;
                drag_Trans.GetComponent<Sythetic_Item>().parent = drag_Trans.parent;

                // Each slot stores its new item's level. Resetting the local positions centers
                // each item in its slot.
                drop_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drop_Trans.GetComponent<Sythetic_Item>().m_Index;
                drag_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drag_Trans.GetComponent<Sythetic_Item>().m_Index;

                drop_Trans.localPosition = Vector2.zero;
                drag_Trans.localPosition = Vector2.zero;
            }
         
        }
        else
        {
            // Here the drop landed on the slot itself. GetComponentInChildren finds the item it
            // holds, if there is one.
            if (Drop.name.Contains("Hole_item"))
            {

                //判断是否空
                if (Drop.GetComponentInChildren<Sythetic_Item>()) {

                    drop_Trans = Drop.GetComponentInChildren<Sythetic_Item>().transform;
                } else
                {
                    drop_Trans = null;
                }


                //为季是 则改变没值
                if (drop_Trans == null)
                {
                    // The old slot is cleared before reparenting, while the parent field still
                    // points to it. After the move, the new slot stores the level.
                    drag_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = 0;
                    //改变坐标
                    drag_Trans.SetParent(Drop.transform);
                    drag_Trans.localPosition = Vector3.zero;
                    drag_Trans.GetComponent<Sythetic_Item>().parent = drag_Trans.parent;
                    //改变值
                    drag_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drag_Trans.GetComponent<Sythetic_Item>().m_Index;

                }
                else
                {//判断值是否相等
                    // The same merge and swap rules apply as for a drop onto an item, reached here
                    // through the slot underneath.
                    if (drop_Trans.GetComponent<Sythetic_Item>().m_Index == drag_Trans.GetComponent<Sythetic_Item>().m_Index)
                    {
                        drop_Trans.GetComponent<Sythetic_Item>().m_Index += 1;
                        drop_Trans.GetComponent<Sythetic_Item>().OnIndexChange();
                        drop_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drop_Trans.GetComponent<Sythetic_Item>().m_Index;

                        //销毁自己
                        drop_Trans.gameObject.SetActive(false);
                        drag_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = 0;
                        //删除拖动到的
                      
                        DestroyImmediate(drag_Trans.gameObject);

                        StartCoroutine(CreatKnife(drop_Trans.GetComponent<Sythetic_Item>().m_Index, transform, drop_Trans.gameObject));





                        //进行动画显示

                        //更新ShopPan的数据
                        if (drop_Trans.GetComponent<Sythetic_Item>().m_Index > ShopDataManager.GetInstance().CurMaxLevel)
                        {
                            ShopDataManager.GetInstance().CurMaxLevel = drop_Trans.GetComponent<Sythetic_Item>().m_Index;
                            ShopDataManager.GetInstance().CurSelect = ShopDataManager.GetInstance().CurMaxLevel;
                            print("                //更新最大等级" + ShopDataManager.GetInstance().CurMaxLevel);
                            FindObjectOfType<ShopDataManager>().changeKnife();
                            FindObjectOfType<SytheticManager>().BuyItemPointCount();

                            //且切换预览
                            FindObjectOfType<SelectKnife>().curPreView = ShopDataManager.GetInstance().CurMaxLevel;
                        }

                        
                        Debug.Log("MyLog: Hole_Item OnDrop 2-2");
                        SDKManager.GetInstance().AdShowRequest_Unity((int)AdType.INTERSTITIAL, 2, "");

                    }
                    else
                    {
                        //Hole之间的碰撞需要对换 parent
                        drop_Trans.SetParent(drag_Trans.GetComponent<Sythetic_Item>().parent);
                        drag_Trans.SetParent(drop_Trans.GetComponent<Sythetic_Item>().parent);

                        drop_Trans.GetComponent<Sythetic_Item>().parent = drop_Trans.parent;
                        drag_Trans.GetComponent<Sythetic_Item>().parent = drag_Trans.parent;

                        drop_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drop_Trans.GetComponent<Sythetic_Item>().m_Index;
                        drag_Trans.GetComponent<Sythetic_Item>().parent.GetComponent<Hole_Item>().item_Index = drag_Trans.GetComponent<Sythetic_Item>().m_Index;

                        drop_Trans.localPosition = Vector2.zero;
                        drag_Trans.localPosition = Vector2.zero;
                    }

                }
            }
        }
     
    }

    /// <summary>
    /// 生成刀动画 删除生成的
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    IEnumerator CreatKnife(int value,Transform parent,GameObject activeObj) {

        //生成磁道

        var prefab_Obj = Resources.Load("SyntheticKnifeAni", typeof(GameObject)) as GameObject;
        // The clone is spawned at the slot's center and then moved under ShopPan, keeping its
        // world position. Setting it as the last sibling draws it on top.
        var clone_Obj = Instantiate(prefab_Obj,parent);
        clone_Obj.transform.localPosition = Vector2.zero;
        clone_Obj.transform.SetParent(GameObject.Find("UI/SyntheticCanvas/ShopPan").transform);
        clone_Obj.transform.SetAsLastSibling();

        // Levels are one-based and skins are zero-based, so level 4 uses skins[3]. Both child
        // images get that icon.
        clone_Obj.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[value - 1].Icon;
        clone_Obj.transform.GetChild(1).GetComponent<UnityEngine.UI.Image>().sprite = FindObjectOfType<KnifeShopManager>().skins[value- 1].Icon;
        clone_Obj.SetActive(true);
        // After 0.4 seconds the clone is destroyed and the hidden merged item is shown again.
        yield return new WaitForSeconds(0.4f);
            //销毁刀
        DestroyImmediate(clone_Obj);
        activeObj.SetActive(true);
    }

    private void OnDataRead() {

        // 0 means an empty slot. Any other value spawns an sy_item prefab here and sets it to the
        // stored level.
        if (this.item_Index == 0)
        {
            return;
        }
        else
        {
          var clone=  Instantiate(Resources.Load("sy_item")as GameObject,transform);
            clone.transform.localPosition = Vector2.zero;
            clone.GetComponent<Sythetic_Item>().OnIndexChange(item_Index);
        }
        //有记录则生成并赋值
        
    }
}
