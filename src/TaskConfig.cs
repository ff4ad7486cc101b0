/*
 * Holds an inspector-set list of task entries, each with an index, a type and a target count, and
 * makes itself the static Instance in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskConfig : MonoBehaviour {

    [SerializeField]
    List<TaskInfo> tasks;

    public static TaskConfig Instance;

    void Awake()
    {
        Instance = this;
    }

    [System.Serializable]
    public class TaskInfo
    {
        public int index;//当前索引
        public int type;//任务类型
        public int target;//目标数量
        
    }
    
}
