/*
 * Each frame writes Time.timeScale to timn_scale as a percentage, or STOP when it is exactly
 * 0.001.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class test_count_script : MonoBehaviour
{
    public TextMesh timn_scale;
    public TextMesh energi_snt;
    public TextMesh bom_limit;
    public GameObject player_obj;

    public virtual void Update()
    {
        if (Time.timeScale != 0.001f)
        {
            // Keeps one decimal of percent: a scale of 0.1234 gives floor(123.4)/10, shown as
            // 12.3%.
            timn_scale.text = RuntimeServices.op_Addition((Mathf.Floor(Time.timeScale*1000f)/10f), "%");
        }
        else
        {
            timn_scale.text = "STOP";
        }
    }
}
