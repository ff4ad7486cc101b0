/*
 * Calls the static HuaWaiMsg method on a Java class, keeps the returned string in str, and passes
 * any non-empty result to PayControl.PayListener with 1.
 */
using UnityEngine;

public class HuwaweiSupplement : MonoBehaviour
{
    private static string str = string.Empty;

    public static void Huawei()
    {
        // This logs str before the call, so it shows the value from the previous call.
        Debug.LogError("进入到华为补单:" + str);

        using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity.util.HuaweiDetailed"))
        {
            Debug.LogError("javaclass：" + androidJavaClass);
            str = androidJavaClass.CallStatic<string>("HuaWaiMsg", new object[0]);

            if (!string.IsNullOrEmpty(str))
            {
                PayControl.Instance.PayListener(str, 1);
            }
        }
        Debug.LogError("订单数据" + str);
    }
}
