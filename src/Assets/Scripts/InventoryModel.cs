/*
 * Keeps the player's materials in static collections fed by server responses: one map keyed by
 * serial, one keyed by material index for counts, and a set of the serials from the latest load.
 * SetMyMaterials replaces the state with a full load, while CreateMyMaterials and
 * UpdateMyMaterials apply single changes. RemoveData drops a serial from all three collections.
 * MaterialCount and TutorialMaterialExists read the index map.
 */
using System.Collections.Generic;
using LordeTec;

public static class InventoryModel
{
	//key로 long type의 serial number를 사용하는 HashMap(바로 item의 데이터를 찾을 수 있음)
	public static Dictionary<long, MaterialData> MyMaterialsSerial = new Dictionary<long, MaterialData>();
    //key로 int type의 재료 인덱스를 사용하는 HashMap(그 종류의 아이템의 갯수를 셀 수 있음)
    public static Dictionary<int, MaterialData> MyMaterialsIndex = new Dictionary<int, MaterialData>();
    //서버에서 내려준 데이터가 최신 상태인지 확인용 hashSet
    public static HashSet<long> MaterialSerials = new HashSet<long>();

    /// <summary>
    /// Full sync: every serial in the response is updated or created, then any serial missing from
    /// it is removed. Holding 10 and 11 and loading 11 and 12 updates 11, adds 12 and removes 10.
    /// When two serials share a material index, the later one in the response owns the index entry.
    /// </summary>
    public static void SetMyMaterials(rs_material_load Data)
    {
        int count = Data.materialSerial.Count;
        // Cleared first so that, for the removal pass below, it holds exactly this response's
        // serials.
        MaterialSerials.Clear();
        for (int i = 0; i < count; i++)
        {
            MaterialSerials.Add(Data.materialSerial[i]);
            if (MyMaterialsSerial.ContainsKey(Data.materialSerial[i]))
            {
                //로드된 계정에 재료 데이터가 존재한 경우
                MaterialData materialData = UpdateMaterials(Data, MyMaterialsSerial[Data.materialSerial[i]], i);
                MyMaterialsSerial[Data.materialSerial[i]] = materialData;

                if (MyMaterialsIndex.ContainsKey(Data.materialIndex[i]))
                {
                    MyMaterialsIndex[Data.materialIndex[i]] = materialData;
                }
                else
                {
                    MyMaterialsIndex.Add(Data.materialIndex[i], materialData);
                }
            }
            else
            {
                //새로 받아온 재료 데이터인 경우
                MaterialData materialData = new MaterialData();
                materialData = UpdateMaterials(Data, materialData, i);
                MyMaterialsSerial.Add(Data.materialSerial[i], materialData);

                if (MyMaterialsIndex.ContainsKey(Data.materialIndex[i]))
                {
                    MyMaterialsIndex[Data.materialIndex[i]] = materialData;
                }
                else
                {
                    MyMaterialsIndex.Add(Data.materialIndex[i], materialData);
                }
            }
        }

        // Keys are copied to a list because RemoveData changes MyMaterialsSerial, and a Dictionary
        // cannot be modified while it is being enumerated.
        foreach(long key in new List<long>(MyMaterialsSerial.Keys))
        {
            if(!MaterialSerials.Contains(key))
            {
                RemoveData(key);
            }
        }
    }

    /// <summary>
    /// Copies entry i of the response's parallel serial, index and amount lists into materials and
    /// returns it.
    /// </summary>
    static MaterialData UpdateMaterials(rs_material_load Data, MaterialData materials, int i)
    {
        materials.Serial = Data.materialSerial[i];
        materials.Index = Data.materialIndex[i];
        materials.Count = Data.materialAmount[i];
        return materials;
    }

    /// <summary>
    /// A serial already held is logged and overwritten, index entry included. A new serial whose
    /// index is already mapped is logged and left out of MyMaterialsIndex, so MaterialCount keeps
    /// reading the earlier entry.
    /// </summary>
    public static void CreateMyMaterials(rs_material_create Data)
    {
        MaterialSerials.Add(Data.materialSerial);
        if (MyMaterialsSerial.ContainsKey(Data.materialSerial))
        {
            LogFile.Write("머티리얼 존재하는데 rs_material_create 시도: " + Data.materialSerial + "\n 머터리얼 create 개수: " + Data.materialAmount);
            MaterialData materialData = UpdateMaterial(Data, MyMaterialsSerial[Data.materialSerial]);
            MyMaterialsSerial[Data.materialSerial] = materialData;
            MyMaterialsIndex[Data.materialIndex] = materialData;
        }
        else
        {
            MaterialData materialData = new MaterialData();
            materialData = UpdateMaterial(Data, materialData);
            MyMaterialsSerial.Add(Data.materialSerial, materialData);

            if (MyMaterialsIndex.ContainsKey(Data.materialIndex))
            {
                LogFile.Write("MyMaterialsSerial에 없는데 MyMaterialsIndex에 이미 생성된 material data 처리: " + Data.materialIndex + "\n 머터리얼 create 개수: " + Data.materialAmount);
                return;
            }

            MyMaterialsIndex.Add(Data.materialIndex, materialData);
        }
    }

    static MaterialData UpdateMaterial(rs_material_create Data, MaterialData materials)
        {
            materials.Serial = Data.materialSerial;
            materials.Index = Data.materialIndex;
            materials.Count = Data.materialAmount;

            return materials;
        }

    /// <summary>
    /// Unknown serials are logged and ignored; an amount above zero sets the count, and zero or
    /// below removes the material.
    /// </summary>
    public static void UpdateMyMaterials(rs_material_update Data)
    {
        if (!MyMaterialsSerial.ContainsKey(Data.materialSerial))
        {
            LogFile.Write("머티리얼 없는데 rs_material_update 시도: " + Data.materialSerial + "\n 머터리얼 update 개수: " + Data.materialAmount);
            return;
        }

        if (Data.materialAmount > 0)
        {
            MyMaterialsSerial[Data.materialSerial].Count = Data.materialAmount;
        }
        else
        {
            RemoveData(Data.materialSerial);
        }
    }
    
    /// <summary>
    /// Returns 0 when the index has no entry.
    /// </summary>
    public static int MaterialCount(int materialIndex)
    {
        if (MyMaterialsIndex.ContainsKey(materialIndex))
        {
            return MyMaterialsIndex[materialIndex].Count;
        }
        return 0;
    }
    
    /// <summary>
    /// The serial must be in MyMaterialsSerial, because its entry is read to find the index; every
    /// caller checks for it or iterates those keys first.
    /// </summary>
    static void RemoveData(long serial)
    {
        MyMaterialsIndex.Remove(MyMaterialsSerial[serial].Index);
        MyMaterialsSerial.Remove(serial);
        MaterialSerials.Remove(serial);
    }

    //if tutorial materials exist
    static bool materialExists = false;
    /// <summary>
    /// The loop sets the static flag when any CueUpgradeMaterialIndex entry is in MyMaterialsIndex.
    /// While the flag is false the method returns false; otherwise it returns whether
    /// CueSpinMaterialIndex[0] is held and stores that result back in the flag.
    /// </summary>
    public static bool TutorialMaterialExists()
    {
        for (int i = 0; i < UIDefine.CueUpgradeMaterialIndex.Length; ++i)
        {
            if (MyMaterialsIndex.ContainsKey(UIDefine.CueUpgradeMaterialIndex[i]))
            {
                materialExists = true;
            }
        }

        if (!materialExists)
        {
            return false;//if there is no upgrade materials, doesn't need to check spin.
        }

        materialExists = MyMaterialsIndex.ContainsKey(UIDefine.CueSpinMaterialIndex[0]);

        return materialExists;
    }
}
