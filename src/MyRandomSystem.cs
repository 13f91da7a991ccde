/*
 * Supplies game-wide random choices with memory. It picks a spawn-frequency bucket per level,
 * subject to per-bucket cooldowns and spawn caps from the inspector list RandomSettings. It also
 * draws numbers that avoid repeating the previous result, using either one shared last value or
 * one value per caller-supplied name. All memory lives in static lists and fields, so every caller
 * shares it until RandomRest or the DeleteRandomEntry methods clear it. getFrequent reads
 * RandomSettings through Instance, which Start assigns, so it must not be called before this
 * component has started.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;





public enum enumSpawnFrequent
{
    VeryOften,
    Often,
    Normal,
    Rare,
    veryRare
}
[System.Serializable]
public class clsRandomSettings
{
    /// <summary>
    /// Bucket this row applies to; getFrequent matches a row by this bucket together with LevelNo
    /// and uses the first match.
    /// </summary>
    public enumSpawnFrequent requency;
    /// <summary>
    /// Cooldown in seconds added to Time.time after each accepted pick of this bucket.
    /// </summary>
    public float nextDelay;
    public int LevelNo;
    /// <summary>
    /// -1 disables the cap; any other value is the number of accepted picks after which getFrequent
    /// keeps rejecting this bucket until HoldSettings is cleared.
    /// </summary>
    public int MaxCanSpawn=-1;
    public float Fvalue;
}
public class MyRandomSystem : MonoBehaviour
{

    public List<clsRandomSettings> RandomSettings = new List<clsRandomSettings>();
    public static MyRandomSystem Instance;

    /// <summary>
    /// Runtime record of one bucket for one level: when it may next be picked and how many times it
    /// has been accepted.
    /// </summary>
    public class strSettings
    {
        public enumSpawnFrequent F;
        public float nextSpawnTime;
        public int numberOfTimeSpawn;
        public int LevelNo;
    }
    /// <summary>
    /// Each accepted pick drops that bucket's records for other levels, so switching level restarts
    /// the bucket's count and cooldown.
    /// </summary>
    public static List<strSettings> HoldSettings=new List<strSettings>();

    /// <summary>
    /// Last results of the two-argument GetRandomNumber overloads, shared by all their callers;
    /// RandomRest does not reset them.
    /// </summary>
    public static int lastVal;
    public static float lastFlot;


    /// <summary>
    /// Per-name memory for the named draws: lastValue for int draws, Fvalue for float draws, and
    /// Count as the length of the current run of equal results.
    /// </summary>
    public class strHoldRandomSettings
    {
        public int lastValue;
        public int Count;
        public float Fvalue;
        public string varibale=string.Empty;
    }
    public class clsFloatVAlues
    {
        public float val;
        public string varibaleName=string.Empty;
    }
    /// <summary>
    /// Keyed by name and shared by SequenceNext and every int GetRandomNumber overload that takes a
    /// name, so a name used with more than one of them shares one lastValue.
    /// </summary>
    public static List<strHoldRandomSettings> HoldRendomSettings=new List<strHoldRandomSettings>();
    /// <summary>
    /// Float counterpart, used only by the float overloads that take a name.
    /// </summary>
    public static List<strHoldRandomSettings> HoldRendomSettingsFloat=new List<strHoldRandomSettings>();
    public static List<clsFloatVAlues> FlotValues=new List<clsFloatVAlues>();
    public class clsRequiredNo
    {
        public int Number;
        public int SpawnCount;
        public string variableName = string.Empty;
    }
    /// <summary>
    /// Pending guarantees for the six-argument GetRandomNumber, one per pair of required number and
    /// name; SpawnCount counts the calls that missed the number.
    /// </summary>
    public static List<clsRequiredNo> RequiredNoList = new List<clsRequiredNo>();

    // Use this for initialization
    void Start()
    {
        Instance = this;

    }
    /// <summary>
    /// Static and reset to zero on every return, so each getFrequent call makes at most 101
    /// attempts.
    /// </summary>
    public static int LoopCount;
    /// <summary>
    /// Picks a bucket for level levlNo by rolling 0-99 through getFrequentRow. A bucket with no
    /// RandomSettings row for that level is returned at once with no tracking. A configured bucket
    /// is rerolled while its cap is reached or its cooldown is running; once accepted, its next
    /// allowed time is stamped and its count goes up. Example: Often at level 2 with nextDelay 3
    /// and MaxCanSpawn 2 is accepted, refused for three seconds, accepted again, then always
    /// refused.
    /// </summary>
    public static enumSpawnFrequent getFrequent(int levlNo)
    {
        int val = Random.Range(0, 100);
        bool IsFound = false;
        while (!IsFound)
        {
            LoopCount++;
            enumSpawnFrequent Sf= getFrequentRow(val);
            // This bail-out runs before any check, so the returned bucket may be on cooldown or
            // capped, and its record is not updated.
            if (LoopCount > 100)
            {
                LoopCount = 0;
                IsFound = true;
                print("Loop Count Hit");
                return Sf;
            }
            // Dereferences Instance, which is null until Start runs.
            clsRandomSettings settings = Instance.RandomSettings.Find(m => m.requency == Sf&&m.LevelNo==levlNo);
            if (settings != null)
            {
                
                if (HoldSettings.Exists(m => m.F == Sf&&m.LevelNo==levlNo))
                {
                    strSettings h = HoldSettings.Find(m => m.F == Sf&&m.LevelNo==levlNo);
                    if (settings.MaxCanSpawn != -1)
                    {
                        if (settings.MaxCanSpawn <= h.numberOfTimeSpawn)
                        {
                            val = Random.Range(0, 100);
                            continue;
                        }
                       
                    }
                    if (h.nextSpawnTime > Time.time)
                    {
                        val = Random.Range(0, 100);
                        continue;
                    }
                    // Removes this bucket's records for other levels; h matches levlNo, so it
                    // survives.
                    HoldSettings.RemoveAll(m => m.F == Sf&&m.LevelNo!=levlNo);
                    h.nextSpawnTime = Time.time + settings.nextDelay;
                    h.numberOfTimeSpawn++;
                    h.LevelNo = levlNo;
                    IsFound = true; LoopCount = 0;
                    return Sf;

                }
                else
                {
                    HoldSettings.RemoveAll(m => m.F == Sf && m.LevelNo != levlNo);
                    strSettings h = new strSettings();
                    h.F = Sf;
                    h.nextSpawnTime = Time.time + settings.nextDelay;
                    // A new record starts at 0, so the first accepted pick counts as 1.
                    h.numberOfTimeSpawn++;
                    h.LevelNo = levlNo;
                    HoldSettings.Add(h);
                    IsFound = true; LoopCount = 0;
                    return Sf;
                }
                
               
            }
            else
            {
                IsFound = true; LoopCount = 0;
                return Sf;
            }
        }
        return enumSpawnFrequent.VeryOften;
    }

    /// <summary>
    /// Maps a 0-99 roll to a bucket: 0-4 gives veryRare, 5-14 Rare, 15-29 Normal, 30-59 Often,
    /// 60-99 VeryOften.
    /// </summary>
    public static enumSpawnFrequent getFrequentRow(int val)
    {
        if (val < 5)
        {
            return enumSpawnFrequent.veryRare;
        }
        else if (val >= 5 && val < 15)
        {
            return enumSpawnFrequent.Rare;
        }
        else if (val >= 15 && val < 30)
        {
            return enumSpawnFrequent.Normal;
        }
        else if (val >= 30 && val < 60)
        {
            return enumSpawnFrequent.Often;
        }
        else if (val >= 60)
        {
            return enumSpawnFrequent.VeryOften;
        }
        return enumSpawnFrequent.VeryOften;


    }







    /// <summary>
    /// Clears all named and level memory and the loop counter, but leaves lastVal, lastFlot and the
    /// inspector list RandomSettings as they are.
    /// </summary>
    public static void RandomRest()
    {
        HoldSettings.Clear();
        HoldRendomSettings.Clear();
        FlotValues.Clear();
        HoldRendomSettingsFloat.Clear();
        RequiredNoList.Clear();
        LoopCount = 0;
    }
    public static void DeleteRandomEntryINT()
    {
        HoldRendomSettings.Clear();
    }
    public static void DeleteRandomEntryINT(string variableName)
    {
        HoldRendomSettings.RemoveAll(m=>m.varibale==variableName);
    }
    public static void DeleteRandomEntryFloat(string variableName)
    {
        HoldRendomSettingsFloat.RemoveAll(m => m.varibale == variableName);
    }
    public static void DeleteRandomEntryFloat()
    {
        HoldRendomSettingsFloat.Clear();
    }
    /// <summary>
    /// Draws from f to t-1, because Unity's int Random.Range excludes the maximum, and rerolls
    /// while the draw equals the shared lastVal; the 11th draw is returned even if it repeats.
    /// Example: with f 3 and t 4 every draw is 3, so after a previous 3 the loop runs to the 11th
    /// draw and returns 3.
    /// </summary>
    public static int GetRandomNumber(int f,int t)
    {
        if (t == f)
        {
            return t;
        }
        bool IsFinsh = false;
        int incCount = 0;
        
        
        while (!IsFinsh)
        {
           
            int ans = Random.Range(f, t);
            incCount++;
            if (incCount > 10)
            {
                IsFinsh = true;
                lastVal = ans;
                return ans;
            }
            else if (ans == lastVal)
            {
               
            }
            else
            {
                IsFinsh = true;
                lastVal = ans;
                return ans;
            }
           
        }
        return 0;
    }
    /// <summary>
    /// Float counterpart: Unity's float Random.Range can return either end, and a repeat needs
    /// exact equality with lastFlot, so the first draw is nearly always returned.
    /// </summary>
    public static float GetRandomNumber(float f, float t)
    {
        if (t == f)
        {
            return t;
        }
        bool IsFinsh = false;
        int incCount = 0;


        while (!IsFinsh)
        {

            float ans = Random.Range(f, t);
            incCount++;
            if (incCount > 10)
            {
                IsFinsh = true;
                lastFlot = ans;
                return ans;
            }
            else if (ans == lastFlot)
            {

            }
            else
            {
                IsFinsh = true;
                lastFlot = ans;
                return ans;
            }

        }
        return 0.0f;
    }
    /// <summary>
    /// Steps through f, f+1 up to t-1 and wraps back to f, keeping the position per name; the first
    /// call for a name returns f. Example: f 0, t 3 gives 0, 1, 2, 0, 1. A name also used with the
    /// named int draws continues from whatever value they stored.
    /// </summary>
    public static int SequenceNext(int f, int t, string variabl)
    {
        if (f == t)
        {
            return f;
        }
        else
        {
            if (!HoldRendomSettings.Exists(m => m.varibale == variabl))
            {
                strHoldRandomSettings newSet = new strHoldRandomSettings();
                newSet.varibale = variabl;
                newSet.lastValue = f;
                HoldRendomSettings.Add(newSet);
                return f;

            }
            else
            {
                strHoldRandomSettings getVale = HoldRendomSettings.Find(m => m.varibale == variabl);
                int LastVAL = getVale.lastValue;
                LastVAL++;
                // Reaching t wraps, so t itself is never returned unless f equals t.
                if (LastVAL >= t)
                {
                    getVale.lastValue = f;
                    return f;

                }
                else
                {
                    getVale.lastValue = LastVAL;
                    return LastVAL;
                }
               


            }

        }
        
    }
    /// <summary>
    /// Avoids repeating this name's previous result only. The first call for a name keeps its first
    /// roll; later calls reroll up to 15 times and accept the 16th draw regardless.
    /// </summary>
    public static int GetRandomNumber(int f, int t,string varibale)
    {
        if (f == t)
        {
            return t;
        }
        // This roll is kept only when the name is new; otherwise the loop draws afresh.
        int val = Random.Range(f, t);
        if (!HoldRendomSettings.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings n = new strHoldRandomSettings();
            n.varibale = varibale;
            n.lastValue = val;
            HoldRendomSettings.Add(n);
            return val;
        }
        else
        {
            strHoldRandomSettings getVale = HoldRendomSettings.Find(m => m.varibale == varibale);
          

            bool IsFinsh = false;
            int incCount = 0;


            while (!IsFinsh)
            {

                val = Random.Range(f, t);
                incCount++;
                if (incCount > 15)
                {
                    getVale.lastValue = val;
                    IsFinsh = true;
                    return val;
                }
                else if (val == getVale.lastValue)
                {
                    val = Random.Range(f, t);
                }
                else
                {
                    IsFinsh = true;
                    getVale.lastValue= val;
                    return val;
                }
            }
            return f;
        }
        

    }
    /// <summary>
    /// Same per-name rule for floats, stored in Fvalue of HoldRendomSettingsFloat; with exact float
    /// comparison a repeat is rare.
    /// </summary>
    public static float GetRandomNumber(float f, float t, string varibale)
    {
        if (f == t)
        {
            return t;
        }
        var val = Random.Range(f, t);

        if (!HoldRendomSettingsFloat.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings n = new strHoldRandomSettings();
            n.varibale = varibale;
            n.Fvalue = val;
            HoldRendomSettingsFloat.Add(n);
            return val;
        }
        else
        {
            strHoldRandomSettings getVale = HoldRendomSettingsFloat.Find(m => m.varibale == varibale);


            bool IsFinsh = false;
            int incCount = 0;


            while (!IsFinsh)
            {

                val = Random.Range(f, t);
                incCount++;
                if (incCount > 15)
                {
                    getVale.Fvalue = val;
                    IsFinsh = true;
                    return val;
                }
                else if (val == getVale.Fvalue)
                {
                    val =Random.Range(f, t);
                }
                else
                {
                    IsFinsh = true;
                    getVale.Fvalue= val;
                    return val;
                }
            }
            return f;
        }


    }
    /// <summary>
    /// Lets a value repeat while its run Count is at most ContinuesNoTime, so it can appear
    /// ContinuesNoTime+1 times in a row. Example with ContinuesNoTime 1: 5 (Count 1), then 5
    /// accepted (Count 2), then a third 5 is refused and rerolled. After 10 refused draws the 11th
    /// is returned and stored as lastValue, with Count left as it was.
    /// </summary>
    public static int GetRandomNumber(int f, int t,int ContinuesNoTime,string varibale)
    {
        if (f == t)
        {
            return t;
        }
       
        
        int ranNo = Random.Range(f, t);

        if (!HoldRendomSettings.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings n = new strHoldRandomSettings();
            n.varibale = varibale;
            n.lastValue = ranNo;
            // A new entry starts with a run of 1.
            n.Count++;
            HoldRendomSettings.Add(n);
            return ranNo;
        }
        else
        {
            strHoldRandomSettings getValue = HoldRendomSettings.Find(m => m.varibale == varibale);
        

            bool IsFinsh = false;
            int incCount = 0;

            
            while (!IsFinsh)
            {
               
                ranNo = Random.Range(f, t);
                incCount++;
                if (incCount > 10)
                {
                    getValue.lastValue = ranNo;
                    IsFinsh = true;
                    return ranNo;
                }
                else if (ranNo == getValue.lastValue)
                {
                    if (getValue.Count <= ContinuesNoTime)
                    {
                        IsFinsh = true;
                        getValue.Count++;
                       
                      

                        // Only one entry exists per name, and its lastValue equals ranNo here, so
                        // this reset matches nothing; a new value restarts the count below.
                        HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().
                            ForEach(m => m.Count = 0);
                        return ranNo;

                    }
                    else
                    {
                        ranNo = Random.Range(f, t);
                    }
                    
                }
                else
                {
                    IsFinsh = true;
                    getValue.lastValue = ranNo;
                    // A different value starts a new run.
                    getValue.Count = 1;
                
                    HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().
                        ForEach(m => m.Count = 0);
                    return ranNo;
                    
                }
            }
            return f;
            
        }

       
    }
    /// <summary>
    /// Applies the four-argument run rule, plus a guarantee for RequiredNo. Each call whose first
    /// roll misses it adds to a tracker for this name. Once the tracker has counted withIn misses,
    /// the next call returns RequiredNo outright. Example with withIn 3: misses on calls one to
    /// three bring SpawnCount to 3, and call four is forced. A first roll that hits RequiredNo
    /// removes the tracker.
    /// </summary>
    public static int GetRandomNumber(int f, int t, int ContinuesNoTime, string varibale, int RequiredNo, int withIn)
    {
        if (f == t)
        {
            return t;
        }


        int ranNo = Random.Range(f, t);


        //if this no is restord no than spawn 
        if (RequiredNo == ranNo)
        {
            // if required no  spawn remove from list

            RequiredNoList.RemoveAll(m => m.Number == RequiredNo && m.variableName == varibale);

        }

        else if (RequiredNoList.Exists(m => m.Number == RequiredNo && m.variableName == varibale))
        {
            //if required no is restord no insert it here variLtion variable
            clsRequiredNo cr = RequiredNoList.Find(m => m.Number == RequiredNo && m.variableName == varibale);
            //if requred no spawn count reached withIn spawn now
            if (cr.SpawnCount >= withIn)
            {
                // The forced value is not written to lastValue; the line below only zeroes Count
                // when the stored lastValue differs from it.
                ranNo = RequiredNo;
                RequiredNoList.Remove(cr);
                HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().
                     ForEach(m => m.Count = 0);
                return ranNo;
            }
            else
            {
                cr.SpawnCount++;
            }
        }
        else//if there is required no specific no ganerate new list
        {
            // A miss with no tracker yet starts one at 1; if RequiredNo lies outside f to t-1, it
            // arrives only by forcing, once every withIn+1 calls.
            clsRequiredNo cr = new clsRequiredNo();
            cr.Number = RequiredNo;
            cr.variableName = varibale;
            cr.SpawnCount = 1;
            RequiredNoList.Add(cr);
        }

        // The tracker is judged on the first roll only; rerolls below that land on RequiredNo do
        // not clear it.
        if (!HoldRendomSettings.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings n = new strHoldRandomSettings();
            n.varibale = varibale;
            n.lastValue = ranNo;
            n.Count++;
            HoldRendomSettings.Add(n);
            return ranNo;
        }
        else
        {
            strHoldRandomSettings getValue = HoldRendomSettings.Find(m => m.varibale == varibale);


            bool IsFinsh = false;
            int incCount = 0;


            while (!IsFinsh)
            {

                // The first pass keeps the roll that RequiredNo was tracked against.
                if (incCount > 0)
                {
                    ranNo = Random.Range(f, t);
                }
                incCount++;
                if (incCount > 10)
                {
                    getValue.lastValue = ranNo;
                    IsFinsh = true;
                    return ranNo;
                }
                else if (ranNo == getValue.lastValue)
                {
                    if (getValue.Count <= ContinuesNoTime)
                    {
                        IsFinsh = true;
                        getValue.Count++;



                        HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().
                            ForEach(m => m.Count = 0);
                        return ranNo;

                    }
                    else
                    {
                        ranNo = Random.Range(f, t);
                    }

                }
                else
                {
                    IsFinsh = true;
                    getValue.lastValue = ranNo;
                    getValue.Count = 1;

                    HoldRendomSettings.Where(m => m.lastValue != ranNo && m.varibale == varibale).ToList().
                        ForEach(m => m.Count = 0);
                    return ranNo;

                }
            }
            return f;

        }


    }
    /// <summary>
    /// Float form of the run rule, kept in HoldRendomSettingsFloat; a repeat needs exact float
    /// equality, so the run limit seldom applies.
    /// </summary>
    public static float GetRandomNumber(float f, float t, int ContinuesNoTime, string varibale)
    {
        if (f == t)
        {
            return t;
        }


        float  ranNo = Random.Range(f, t);

        if (!HoldRendomSettingsFloat.Exists(m => m.varibale == varibale))
        {
            strHoldRandomSettings n = new strHoldRandomSettings();
            n.varibale = varibale;
            n.Fvalue = ranNo;
            n.Count++;
            HoldRendomSettingsFloat.Add(n);
            return ranNo;
        }
        else
        {
            strHoldRandomSettings getValue = HoldRendomSettingsFloat.Find(m => m.varibale == varibale);


            bool IsFinsh = false;
            int incCount = 0;


            while (!IsFinsh)
            {

                ranNo = Random.Range(f, t);
                incCount++;
                if (incCount > 10)
                {
                    getValue.Fvalue = ranNo;
                    IsFinsh = true;
                    return ranNo;
                }
                else if (ranNo == getValue.Fvalue)
                {
                    if (getValue.Count <= ContinuesNoTime)
                    {
                        IsFinsh = true;
                        getValue.Count++;



                        HoldRendomSettingsFloat.Where(m => m.Fvalue != ranNo && m.varibale == varibale).ToList().
                            ForEach(m => m.Count = 0);
                        return ranNo;

                    }
                    else
                    {
                        ranNo =Random.Range(f, t);
                    }

                }
                else
                {
                    IsFinsh = true;
                    getValue.Fvalue = ranNo;
                    getValue.Count = 1;

                    HoldRendomSettingsFloat.Where(m => m.Fvalue != ranNo && m.varibale == varibale).ToList().
                        ForEach(m => m.Count = 0);
                    return ranNo;

                }
            }
            return f;

        }


    }



    /// <summary>
    /// Stores a float under a name in FlotValues, overwriting any earlier value for that name.
    /// </summary>
    public static void setFlotValue(float val,string varibaleName)
    {
        clsFloatVAlues getit = FlotValues.Find(m => m.varibaleName == varibaleName);
        if (getit == null)
        {
            getit = new clsFloatVAlues();
            getit.varibaleName = varibaleName;
            getit.val = val;
            FlotValues.Add(getit);
        }
        else
        {
            getit.val = val;
        }
    }
    /// <summary>
    /// Returns 0 for an unknown name, which cannot be told apart from a stored 0.
    /// </summary>
    public static float getFloatValue(string VariableName)
    {
        clsFloatVAlues getit = FlotValues.Find(m => m.varibaleName == VariableName);
        if (getit == null)
        {
            return 0;
        }
        else
        {
            return getit.val;
        }
    }

}
