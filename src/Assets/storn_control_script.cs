/*
 * Runs a timed boss encounter: it fires bullet patterns from this object's position, shows a
 * countdown, and closes the encounter when time runs out. WarningSign spawns the warning and the
 * countdown display and sets cant_shot on the player and the game master. LimitStart then sets
 * their enemy_samon flags, turns off the sub camera and sets time_on, after which Update ticks
 * time_limit every frame. Update writes to limit_counter, which only WarningSign assigns, so
 * WarningSign must run before time_on is set. When the timer reaches zero, Update starts TimeOver.
 * StornAttack picks a pattern by act_no from attack_value, and every bullet it fires goes through
 * EnemyShot.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class storn_control_script : MonoBehaviour
{
    public GameObject warning_obj;
    public GameObject limit_object;
    /// <summary>
    /// Seconds left on the countdown. Update lowers it only while time_on is true.
    /// </summary>
    public float time_limit;
    public bool time_on;
    /// <summary>
    /// Assigned only in WarningSign, from the "time_count" child of the spawned display.
    /// </summary>
    private TextMesh limit_counter;
    public GameObject report_obj;
    public GameObject ev_player;
    /// <summary>
    /// Indexed by the same act_no that selects a row of attack_value.
    /// </summary>
    public GameObject[] blue_amo;
    public GameObject[] red_amo;
    /// <summary>
    /// One row per pattern. In fan patterns, x is the angle offset (the turn speed for spinning
    /// patterns), y is the spread in degrees, z is the number of ways and w is the number of
    /// volleys. Patterns 6, 8 and 13 use x as the delay and w as a total shot count. Patterns 11
    /// and 12 use y as the shots per volley and x as the delay.
    /// </summary>
    public Vector4[] attack_value;
    /// <summary>
    /// Current angle shared by the spinning patterns 2, 3, 4, 5 and 14, carried from one
    /// StornAttack call to the next.
    /// </summary>
    private float tmp_angle;
    public AudioClip shot_se;

    public virtual void Start()
    {
        // Set once here, so every audio.Play() in StornAttack plays shot_se.
        audio.clip = shot_se;
    }

    public virtual void Update()
    {
        if (time_on)
        {
            // Shows whole seconds only, so 12.7 is displayed as "12". Adding an empty string turns
            // the int into text.
            limit_counter.text = RuntimeServices.op_Addition(Mathf.FloorToInt(time_limit), string.Empty);
            // deltaTime divided by timeScale gives the unscaled frame time. Below 0.2 s the scaled
            // delta is subtracted. A longer hitch, such as a 0.5 s frame, costs only a fixed 0.016
            // s, so the timer never jumps.
            if ((Time.deltaTime/Time.timeScale) < 0.2f)
            {
                time_limit -= Time.deltaTime;
            }
            else
            {
                time_limit -= 0.016f;
            }
            // Written as "not greater than zero", so exactly zero also ends the countdown.
            if (!(time_limit > 0))
            {
                // StartCoroutine runs TimeOver up to its first yield right away, and TimeOver
                // clears time_on before that yield, so it is started only once.
                StartCoroutine_Auto(TimeOver());
            }
        }
    }

    /// <summary>
    /// Each fan volley spreads z shots over y degrees, centred on x plus this object's yaw. With
    /// x=0, yaw 180, y=60 and z=4 the shots go to 150, 170, 190 and 210. With z=1 a single shot
    /// goes to the centre minus y/2.
    /// </summary>
    public virtual IEnumerator StornAttack(int act_no)
    {
        int shot_no;
        int way_no;
        if ((act_no == 0) || (act_no == 9))
        {
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                for (way_no = 0; way_no < attack_value[act_no].z; way_no++)
                {
                    if (way_no == 0)
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f), act_no, "BLUE");
                    }
                    else if (way_no == (attack_value[act_no].z - 1))
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) + (attack_value[act_no].y / 2f), act_no, "BLUE");
                    }
                    else
                    {
                        // Middle ways are spaced evenly, y/(z-1) degrees apart, starting from the
                        // first way's angle.
                        EnemyShot(((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f)) + ((attack_value[act_no].y / (attack_value[act_no].z - 1)) * way_no),
                                  act_no, "BLUE");
                    }
                }
                audio.Play();
                // WaitForSeconds counts scaled time, so this gap stretches under slow motion.
                yield return new WaitForSeconds(0.09f);
            }
        }
        else if ((act_no == 1) || (act_no == 10))
        {
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                for (way_no = 0; way_no < attack_value[act_no].z; way_no++)
                {
                    if (way_no == 0)
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f), act_no, "RED");
                    }
                    else if (way_no == (attack_value[act_no].z - 1))
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) + (attack_value[act_no].y / 2f), act_no, "RED");
                    }
                    else
                    {
                        EnemyShot(((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f)) + ((attack_value[act_no].y / (attack_value[act_no].z - 1)) * way_no),
                                  act_no, "RED");
                    }
                }
                audio.Play();
                // Both branches wait 0.09*timeScale scaled seconds, which is about 0.09 real
                // seconds. At timeScale 0.5 the wait is 0.045 scaled seconds, so red fans keep
                // their real-time rate in slow motion.
                if (Time.timeScale < 1f)
                {
                    yield return new WaitForSeconds(0.09f*Time.timeScale);
                }
                else
                {
                    yield return new WaitForSeconds(0.09f*Time.timeScale);
                }
            }
        }
        else if ((act_no == 2) || (act_no == 4))
        {
            float turn_speed = attack_value[act_no].x;
            attack_value[act_no].x = tmp_angle;
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                // Adds turn_speed*deltaTime per volley, with deltaTime read when the coroutine
                // resumes.
                attack_value[act_no].x = attack_value[act_no].x + (turn_speed*Time.deltaTime);
                for (way_no = 0; way_no < attack_value[act_no].z; way_no++)
                {
                    if (way_no == 0)
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f), act_no, "BLUE");
                    }
                    else if (way_no == (attack_value[act_no].z - 1))
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) + (attack_value[act_no].y / 2f), act_no, "BLUE");
                    }
                    else
                    {
                        EnemyShot(((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f)) + ((attack_value[act_no].y / (attack_value[act_no].z - 1)) * way_no),
                                  act_no, "BLUE");
                    }
                }
                audio.Play();
                yield return new WaitForSeconds(0.09f);
            }
            // Saves the final angle so the next spinning pattern continues from where this one
            // stopped.
            tmp_angle = attack_value[act_no].x;
            attack_value[act_no].x = turn_speed;
        }
        else if (((act_no == 3) || (act_no == 5)) || (act_no == 14))
        {
            float turn_speed = attack_value[act_no].x;
            attack_value[act_no].x = tmp_angle;
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                // Uses the same hitch guard as Update. Dividing by timeScale makes the turn per
                // volley independent of slow motion. With a turn speed of 100 and a 0.016 s real
                // frame, each volley turns 1.6 degrees.
                if ((Time.deltaTime/Time.timeScale) < 0.2f)
                {
                    attack_value[act_no].x = attack_value[act_no].x + ((turn_speed*Time.deltaTime)/Time.timeScale);
                }
                else
                {
                    attack_value[act_no].x = attack_value[act_no].x + (turn_speed*0.016f);
                }
                for (way_no = 0; way_no < attack_value[act_no].z; way_no++)
                {
                    if (way_no == 0)
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f), act_no, "RED");
                    }
                    else if (way_no == (attack_value[act_no].z - 1))
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) + (attack_value[act_no].y / 2f), act_no, "RED");
                    }
                    else
                    {
                        EnemyShot(((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f)) + ((attack_value[act_no].y / (attack_value[act_no].z - 1)) * way_no),
                                  act_no, "RED");
                    }
                }
                audio.Play();
                if (Time.timeScale < 1f)
                {
                    yield return new WaitForSeconds(0.09f*Time.timeScale);
                }
                else
                {
                    yield return new WaitForSeconds(0.09f*Time.timeScale);
                }
            }
            tmp_angle = attack_value[act_no].x;
            attack_value[act_no].x = turn_speed;
        }
        else if ((act_no == 6) || (act_no == 8))
        {
            // Each pass fires one blue shot and one red shot, so w counts shots. The comparison is
            // on floats: w=5 gives 2.5, which allows passes 0, 1 and 2, i.e. three pairs.
            for (shot_no = 0; shot_no < (attack_value[act_no].w/2); shot_no++)
            {
                // Angle 0 is passed as-is, not added to this object's yaw.
                EnemyShot(0f, act_no, "BLUE");
                audio.Play();
                yield return new WaitForSeconds(attack_value[act_no].x);
                EnemyShot(0f, act_no, "RED");
                audio.Play();
                yield return new WaitForSeconds(attack_value[act_no].x);
            }
        }
        else if (act_no == 7)
        {
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                for (way_no = 0; way_no < attack_value[act_no].z; way_no++)
                {
                    if (way_no == 0)
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f), act_no, "BLUE");
                    }
                    else if (way_no == (attack_value[act_no].z - 1))
                    {
                        EnemyShot((attack_value[act_no].x + transform.eulerAngles.y) + (attack_value[act_no].y / 2f), act_no, "BLUE");
                    }
                    else
                    {
                        EnemyShot(((attack_value[act_no].x + transform.eulerAngles.y) - (attack_value[act_no].y / 2f)) + ((attack_value[act_no].y / (attack_value[act_no].z - 1)) * way_no),
                                  act_no, "BLUE");
                    }
                }
                audio.Play();
                // A fixed 0.3 s gap, in scaled time.
                yield return new WaitForSeconds(0.3f);
            }
        }
        else if (act_no == 11)
        {
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                // Fires y shots per volley, all at angle 0.
                for (way_no = 0; way_no < attack_value[act_no].y; way_no++)
                {
                    EnemyShot(0f, act_no, "BLUE");
                }
                audio.Play();
                yield return new WaitForSeconds(attack_value[act_no].x);
            }
        }
        else if (act_no == 12)
        {
            for (shot_no = 0; shot_no < attack_value[act_no].w; shot_no++)
            {
                for (way_no = 0; way_no < attack_value[act_no].y; way_no++)
                {
                    EnemyShot(0f, act_no, "RED");
                }
                audio.Play();
                yield return new WaitForSeconds(attack_value[act_no].x);
            }
        }
        else if (act_no == 13)
        {
            Vector3 to_player = new Vector3();
            float aim_angle;
            for (shot_no = 0; shot_no < (attack_value[act_no].w/2); shot_no++)
            {
                // The player is looked up by name before every shot. Atan2(x, z) gives the yaw
                // measured from +Z toward +X, so a player straight behind at (0,0,-5) gives 180.
                // 180 is also the fallback when no player exists.
                if (GameObject.Find("player_01"))
                {
                    to_player = GameObject.Find("player_01").transform.position - transform.position;
                    aim_angle = Mathf.Atan2(to_player.x, to_player.z)*Mathf.Rad2Deg;
                }
                else
                {
                    aim_angle = 180f;
                }
                // Only the red shot of each pair calls audio.Play().
                EnemyShot(aim_angle, act_no, "BLUE");
                yield return new WaitForSeconds(attack_value[act_no].x);
                if (GameObject.Find("player_01"))
                {
                    to_player = GameObject.Find("player_01").transform.position - transform.position;
                    aim_angle = Mathf.Atan2(to_player.x, to_player.z)*Mathf.Rad2Deg;
                }
                else
                {
                    aim_angle = 180f;
                }
                EnemyShot(aim_angle, act_no, "RED");
                audio.Play();
                yield return new WaitForSeconds(attack_value[act_no].x);
            }
        }
    }

    /// <summary>
    /// Instantiates the prefab at index amo_no from blue_amo or red_amo, at this object's position
    /// with no rotation, then applies move_angle. Only "BLUE" and "RED" are handled.
    /// </summary>
    public virtual void EnemyShot(float move_angle, int amo_no, string amo_color)
    {
        GameObject shot = null;
        if (amo_color == "BLUE")
        {
            shot = (GameObject) Instantiate(blue_amo[amo_no], transform.position, Quaternion.identity);
        }
        else if (amo_color == "RED")
        {
            shot = (GameObject) Instantiate(red_amo[amo_no], transform.position, Quaternion.identity);
        }
        // enemy_amo_script receives the angle as its move_angle field. chase_amo_script receives
        // it as its yaw. A prefab with neither component keeps the identity rotation.
        if (shot.GetComponent(typeof (enemy_amo_script)))
        {
            ((enemy_amo_script) shot.GetComponent(typeof (enemy_amo_script))).move_angle = move_angle;
        }
        else if (shot.GetComponent(typeof (chase_amo_script)))
        {
            Vector3 angles = shot.transform.eulerAngles;
            angles.y = move_angle;
            shot.transform.eulerAngles = angles;
        }
    }

    public virtual void WarningSign()
    {
        // The warning and the countdown display appear at fixed world positions. The player is
        // checked for null, but game_master is assumed to exist.
        Instantiate(warning_obj, new Vector3(0f, 18f, 2f), Quaternion.identity);
        if (GameObject.Find("player_01"))
        {
            ((player_move_script) GameObject.Find("player_01").GetComponent(typeof (player_move_script))).cant_shot =
                true;
        }
        ((scoer_count_script) GameObject.Find("game_master").GetComponent(typeof (scoer_count_script))).cant_shot = true;
        GameObject limit_display = (GameObject) Instantiate(limit_object, new Vector3(14.4f, 21f, 9f), Quaternion.identity);
        // Renamed to "time_limit" in place of the default clone name.
        limit_display.name = "time_limit";
        limit_counter = (TextMesh) limit_display.transform.Find("time_count").GetComponent(typeof (TextMesh));
        // Starts as "60" until Update overwrites it with the floored time_limit.
        limit_counter.text = "60";
    }

    public virtual void LimitStart()
    {
        if (GameObject.Find("player_01"))
        {
            ((player_move_script) GameObject.Find("player_01").GetComponent(typeof (player_move_script))).
                enemy_samon = true;
        }
        ((scoer_count_script) GameObject.Find("game_master").GetComponent(typeof (scoer_count_script))).enemy_samon =
            true;
        ((Camera) GameObject.Find("boss_camera_sub").GetComponent(typeof (Camera))).enabled = false;
        // Starts the countdown in Update. time_limit keeps whatever value it was given.
        time_on = true;
    }

    public virtual IEnumerator TimeOver()
    {
        // Cleared before the first yield so Update stops decrementing and does not start TimeOver
        // again.
        time_on = false;
        // Disables the collider on the "storn_coll" child for the ending sequence.
        transform.Find("storn_coll").collider.enabled = false;
        if (GameObject.Find("player_01"))
        {
            ((player_move_script) GameObject.Find("player_01").GetComponent(typeof (player_move_script))).
                enemy_samon = false;
        }
        ((scoer_count_script) GameObject.Find("game_master").GetComponent(typeof (scoer_count_script))).enemy_samon =
            false;
        // Waits 2.2 s before the report and 3.5 s more before the player swap, both in scaled
        // time.
        yield return new WaitForSeconds(2.2f);
        Instantiate(report_obj, new Vector3(0f, 18f, 0f), Quaternion.identity);
        yield return new WaitForSeconds(3.5f);
        if (GameObject.Find("player_01"))
        {
            // Replaces the player with ev_player at the same position and rotation, then destroys
            // the original. The sub camera is re-enabled even when no player exists.
            Instantiate(ev_player, GameObject.Find("player_01").transform.position, GameObject.Find("player_01").transform.rotation);
            Destroy(GameObject.Find("player_01"));
        }
        ((Camera) GameObject.Find("boss_camera_sub").GetComponent(typeof (Camera))).enabled = true;
    }
}
