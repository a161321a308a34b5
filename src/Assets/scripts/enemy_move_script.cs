/*
 * Drives one enemy object each frame. Start reads the move_mode and shot_mode strings, orients the
 * object, and moves the first shot timer of the chosen pattern into a private field. Update then
 * moves the enemy through a CharacterController and counts down the shot timers kept in
 * attack_value until life_limit runs out; after that the enemy drifts along getout_act_vector.
 * HitDamage lowers my_hp, switches both modes to "NON" on the first lethal hit and restarts the
 * add_time delay on every later hit. Once that delay ends, Update multiplies the score by the hit
 * tier, reports it to game_master and the player, and destroys the object.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_move_script : MonoBehaviour {
    public string comment;
    /// <summary>
    /// When true, movement and shot timers use Time.deltaTime divided by Time.timeScale, so they
    /// run at real-time speed whatever the time scale; if that quotient is 0.2 or more, a fixed
    /// 0.016 step is used instead.
    /// </summary>
    public bool is_red;
    /// <summary>
    /// Reduced by HitDamage; at zero or below, Update starts the delayed destruction.
    /// </summary>
    public float my_hp;
    public float move_speed;
    public bool look_player;
    /// <summary>
    /// Points added to the score on destruction, after the hit-tier multiplier and the combo
    /// counter's now_bonus are applied.
    /// </summary>
    public int shotdown_sore;
    /// <summary>
    /// Passed to the player's BomLimitDown on destruction, scaled by the same tier multiplier and
    /// now_bonus.
    /// </summary>
    public float stotdown_cont;
    /// <summary>
    /// Set by Update once add_time runs out after my_hp has reached zero; the next Update with
    /// my_hp still at or below zero destroys the object.
    /// </summary>
    public bool dead_ok;
    /// <summary>
    /// True from the constructor, so the pre-death effect and the mode switch in HitDamage happen
    /// only on the first lethal hit.
    /// </summary>
    public bool first_dead;
    /// <summary>
    /// Seconds left before destruction once my_hp is at or below zero; each further hit resets it
    /// from add_time_abso.
    /// </summary>
    public float add_time;
    /// <summary>
    /// Copied from add_time in Start and multiplied by 0.95 after each hit at or below zero, so
    /// each reset is shorter; starting at 1.0, the resets give 1.0, 0.95, 0.9025 and so on.
    /// </summary>
    private float add_time_abso;
    /// <summary>
    /// Counts hits taken while my_hp is at or below zero, including the lethal one; it picks the
    /// score tier and the bonus effects.
    /// </summary>
    public int add_hit_count;
    /// <summary>
    /// Last bonus tier shown, -1 before any. It advances one step at a time, so each of the
    /// thresholds 6, 12, 18, 24 and 30 triggers at most once.
    /// </summary>
    private int bonus_count;
    public GameObject pre_deth_effect;
    public GameObject destroy_effect;
    /// <summary>
    /// STRAIGHT, CURVE, CRANK, CLOCKWISE, UNCLOCKWISE and SETPOSITION each select a movement
    /// branch; with any other value, such as the "NON" set by HitDamage, no branch runs while
    /// life_limit is positive.
    /// </summary>
    public string move_mode = "STRAIGHT";
    /// <summary>
    /// Meaning depends on move_mode: heading, acceleration and a stop flag for STRAIGHT; target x
    /// and z plus a growth rate for CURVE and CRANK; minimum radius, angle and radius for the
    /// circular modes; target x, aim mode and target z for SETPOSITION.
    /// </summary>
    public Vector3 action_value;
    /// <summary>
    /// Per-axis direction for CURVE and CRANK; Start sets it to a unit vector pointing inward from
    /// the edge the enemy spawned at.
    /// </summary>
    private Vector2 move_vect;
    /// <summary>
    /// CRANK restores this direction after its two turns; SETPOSITION keeps its heading in degrees
    /// in x.
    /// </summary>
    private Vector2 start_vect;
    /// <summary>
    /// Turns CRANK has made so far; turns stop after two.
    /// </summary>
    private int action_cont;
    private Vector3 start_pos;
    /// <summary>
    /// Selects the firing pattern: VOLLEY, POINTSHOT, ARCSHOT, ARCVOLLEY-CW or ARCVOLLEY-UC; any
    /// other value fires nothing.
    /// </summary>
    public string shot_mode = "VOLLEY";
    /// <summary>
    /// In every pattern x is a start delay counted down before any shot. The other components are
    /// counts, spreads or countdowns that depend on shot_mode, and Update changes them while
    /// firing.
    /// </summary>
    public Vector4 attack_value;
    /// <summary>
    /// Interval between shots. Start takes it from the attack_value component that the mode then
    /// reuses as its countdown.
    /// </summary>
    private float shot_span;
    private float set_span;
    /// <summary>
    /// Initial shots per volley, kept so that VOLLEY can refill attack_value.z and the ARCVOLLEY
    /// modes can place each shot in the fan.
    /// </summary>
    private int shot_count;
    public GameObject shot_amo;
    /// <summary>
    /// Seconds of patterned behaviour, counted down in scaled time; once it reaches zero, the mode
    /// branches and firing stop and the exit drift begins.
    /// </summary>
    public float life_limit;
    public float getout_act_speed;
    public float getout_act_vector;
    /// <summary>
    /// When set, three copies of last_shoot_amo are spawned as the enemy is destroyed.
    /// </summary>
    public bool last_shooting;
    public GameObject last_shoot_amo;
    /// <summary>
    /// Every move goes through this controller's Move, which is what makes Unity call
    /// OnControllerColliderHit.
    /// </summary>
    private CharacterController controller;
    /// <summary>
    /// Marks the first lethal hit as not yet handled and no bonus as shown yet.
    /// </summary>
    public enemy_move_script() {
        this.first_dead = true;
        this.bonus_count = -1;
    }
    
    /// <summary>
    /// Sets the starting heading and direction for move_mode. It then moves the shot interval out
    /// of attack_value into shot_span and zeroes that slot, so the first shot fires as soon as the
    /// delay in attack_value.x has passed.
    /// </summary>
    public virtual void Start() {
        // Update calls Move on this every frame, so the object needs a CharacterController
        // component.
        this.controller = (CharacterController)this.GetComponent(typeof(CharacterController));
        this.add_time_abso = this.add_time;
        // STRAIGHT faces along action_value.x degrees, the same heading Update moves along.
        if (this.move_mode == "STRAIGHT") {
            var angles = this.transform.eulerAngles;
            angles.y = this.action_value.x;
            this.transform.eulerAngles = angles;
        }
        else if (this.move_mode == "CURVE" || this.move_mode == "CRANK") {
            // Edges are tested in the order z >= 12, z <= -12, x >= 10, x <= -10, and move_vect
            // points back inward; spawning at z = 14 faces 180 degrees with move_vect (0, -1). A
            // spawn inside all four bounds leaves move_vect at zero.
            if (this.transform.position.z >= 12) {
                var angles = this.transform.eulerAngles;
                angles.y = 180;
                this.transform.eulerAngles = angles;
                this.move_vect = new Vector2(0, -1);
            }
            else if (this.transform.position.z <= -12) {
                var angles = this.transform.eulerAngles;
                angles.y = 0;
                this.transform.eulerAngles = angles;
                this.move_vect = new Vector2(0, 1);
            }
            else if (this.transform.position.x >= 10) {
                var angles = this.transform.eulerAngles;
                angles.y = 270;
                this.transform.eulerAngles = angles;
                this.move_vect = new Vector2(-1, 0);
            }
            else if (this.transform.position.x <= -10) {
                var angles = this.transform.eulerAngles;
                angles.y = 90;
                this.transform.eulerAngles = angles;
                this.move_vect = new Vector2(1, 0);
            }
            // CRANK returns to this vector after its second turn.
            this.start_vect = this.move_vect;
        }
        else if (this.move_mode == "CLOCKWISE" || this.move_mode == "UNCLOCKWISE") {
            // Places the enemy on a circle of radius action_value.z around the world origin, at
            // angle action_value.y measured from +z toward +x; y = 90 and z = 5 gives (5, 0, 0).
            var angles = this.transform.eulerAngles;
            angles.y = 180;
            this.transform.eulerAngles = angles;
            this.transform.position = new Vector3(Mathf.Sin(this.action_value.y * Mathf.Deg2Rad), 0, Mathf.Cos(this.action_value.y * Mathf.Deg2Rad)) * this.action_value.z;
        }
        else if (this.move_mode == "SETPOSITION") {
            // Aim modes 1 and 2 aim at the player object and store its x and z as the target. Mode
            // 0, or a missing player, aims at the fixed point (action_value.x, 0, action_value.z).
            if ((this.action_value.y == 1 || this.action_value.y == 2) && GameObject.Find("player_01") != null) {
                this.transform.LookAt(GameObject.Find("player_01").transform);
                // Movement reads this stored heading, not the live rotation, so turning by
                // look_player does not bend the path in modes 0 and 1.
                this.start_vect.x = this.transform.eulerAngles.y;
                this.action_value.x = GameObject.Find("player_01").transform.position.x;
                this.action_value.z = GameObject.Find("player_01").transform.position.z;
            }
            else {
                this.transform.LookAt(new Vector3(this.action_value.x, 0, this.action_value.z));
                this.start_vect.x = this.transform.eulerAngles.y;
            }
        }
        // VOLLEY: y is the gap between shots, z the shots per volley, and w the pause before the
        // next volley.
        if (this.shot_mode == "VOLLEY") {
            this.shot_span = this.attack_value.y;
            this.attack_value.y = 0;
            this.shot_count = (int)this.attack_value.z;
        }
        else if (this.shot_mode == "POINTSHOT") {
            this.shot_span = this.attack_value.y;
            this.attack_value.y = 0;
        }
        else if (this.shot_mode == "ARCSHOT") {
            this.shot_span = this.attack_value.w;
            this.attack_value.w = 0;
        }
        else if (this.shot_mode == "ARCVOLLEY-CW" || this.shot_mode == "ARCVOLLEY-UC") {
            this.shot_span = this.attack_value.w;
            this.attack_value.w = 0;
            this.shot_count = (int)this.attack_value.z;
        }
    }
    
    /// <summary>
    /// While life_limit is positive, runs the movement branch and then the shot pattern; otherwise
    /// runs the exit drift. It then handles facing the player, the death delay and destruction.
    /// </summary>
    public virtual void Update() {
        if (this.life_limit > 0) {
            this.life_limit -= Time.deltaTime;
            if (this.move_mode == "STRAIGHT") {
                if (this.is_red) {
                    // Acceleration here always adds action_value.y × 0.016 per frame, whatever the
                    // frame time; only the move below uses the unscaled delta.
                    this.move_speed += this.action_value.y * 0.016f;
                    // With action_value.z equal to 1, deceleration stops at zero instead of
                    // reversing the enemy.
                    if ((this.move_speed <= 0) && this.action_value.z == 1) {
                        this.move_speed = 0;
                    }
                    // A quotient of 0.2 s or more falls back to 0.016. When Time.timeScale is 0,
                    // Time.deltaTime is 0, the quotient is NaN and the comparison is false, so the
                    // fixed step is used and these enemies keep moving.
                    if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                        this.controller.Move(new Vector3(Mathf.Sin(this.action_value.x * Mathf.Deg2Rad), 0, Mathf.Cos(this.action_value.x * Mathf.Deg2Rad)) * this.move_speed * 0.016f);
                    }
                    else {
                        this.controller.Move(new Vector3(Mathf.Sin(this.action_value.x * Mathf.Deg2Rad), 0, Mathf.Cos(this.action_value.x * Mathf.Deg2Rad)) * this.move_speed * Time.deltaTime / Time.timeScale);
                    }
                }
                else {
                    // Scaled Time.deltaTime drives both acceleration and movement here.
                    this.move_speed += this.action_value.y * Time.deltaTime;
                    if ((this.move_speed <= 0) && this.action_value.z == 1) {
                        this.move_speed = 0;
                    }
                    this.controller.Move(new Vector3(Mathf.Sin(this.action_value.x * Mathf.Deg2Rad), 0, Mathf.Cos(this.action_value.x * Mathf.Deg2Rad)) * this.move_speed * Time.deltaTime);
                }
            }
            else if (this.move_mode == "CURVE") {
                if (this.is_red) {
                    // When travelling along x, a z component is seeded at 0.1 × move_speed toward
                    // action_value.z. It then grows each frame by the factor (action_value.y − 1)
                    // × dt + 1 and is cleared once the target z is reached. With move_speed 5,
                    // action_value.y 3 and dt 0.016, it starts at 0.5 and becomes 0.516.
                    if ((this.move_vect.x == 1) || (this.move_vect.x == -1)) {
                        // Below the target the seed is positive and above it negative. Seeding
                        // happens only while the component is zero, and at exactly the target
                        // neither branch fires.
                        if ((this.move_vect.y == 0) && !(this.transform.position.z >= this.action_value.z)) {
                            this.move_vect.y = this.move_speed * 0.1f;
                        }
                        else if ((this.move_vect.y == 0) && !(this.transform.position.z <= this.action_value.z)) {
                            this.move_vect.y = this.move_speed * -0.1f;
                        }
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.move_vect.y = this.move_vect.y * ((this.action_value.y - 1) * 0.016f + 1);
                        }
                        else {
                            this.move_vect.y = this.move_vect.y * ((this.action_value.y - 1) * (Time.deltaTime / Time.timeScale) + 1);
                        }
                        // Reaching or passing the target in the direction of travel ends the bend:
                        // the component is zeroed and z is snapped to the target on the transform.
                        if ((!(this.move_vect.y <= 0) && this.transform.position.z >= this.action_value.z) || (!(this.move_vect.y >= 0) && !(this.transform.position.z > this.action_value.z))) {
                            this.move_vect.y = 0;
                            var position = this.transform.position;
                            position.z = this.action_value.z;
                            this.transform.position = position;
                        }
                    }
                    else {
                        // Same rule with the axes swapped, for an enemy that entered moving along
                        // z.
                        if ((this.move_vect.y == 1) || (this.move_vect.y == -1)) {
                            if ((this.move_vect.x == 0) && !(this.transform.position.x >= this.action_value.x)) {
                                this.move_vect.x = this.move_speed * 0.1f;
                            }
                            else if ((this.move_vect.x == 0) && !(this.transform.position.x <= this.action_value.x)) {
                                this.move_vect.x = this.move_speed * -0.1f;
                            }
                            if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                                this.move_vect.x = this.move_vect.x * ((this.action_value.y - 1) * 0.016f + 1);
                            }
                            else {
                                this.move_vect.x = this.move_vect.x * ((this.action_value.y - 1) * (Time.deltaTime / Time.timeScale) + 1);
                            }
                            if ((!(this.move_vect.x <= 0) && this.transform.position.x >= this.action_value.x) || (!(this.move_vect.x >= 0) && !(this.transform.position.x > this.action_value.x))) {
                                this.move_vect.x = 0;
                                var position = this.transform.position;
                                position.x = this.action_value.x;
                                this.transform.position = position;
                            }
                        }
                    }
                    // The vector is not normalised, so the actual speed rises while the bending
                    // component grows.
                    if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                        this.controller.Move(new Vector3(this.move_vect.x, 0, this.move_vect.y) * this.move_speed * 0.016f);
                    }
                    else {
                        this.controller.Move(new Vector3(this.move_vect.x, 0, this.move_vect.y) * this.move_speed * Time.deltaTime / Time.timeScale);
                    }
                }
                else {
                    // Same bending rule as the is_red branch, with scaled Time.deltaTime as the
                    // growth step.
                    if ((this.move_vect.x == 1) || (this.move_vect.x == -1)) {
                        if ((this.move_vect.y == 0) && !(this.transform.position.z >= this.action_value.z)) {
                            this.move_vect.y = this.move_speed * 0.1f;
                        }
                        else if ((this.move_vect.y == 0) && !(this.transform.position.z <= this.action_value.z)) {
                            this.move_vect.y = this.move_speed * -0.1f;
                        }
                        this.move_vect.y = this.move_vect.y * ((this.action_value.y - 1) * Time.deltaTime + 1);
                        if ((!(this.move_vect.y <= 0) && this.transform.position.z >= this.action_value.z) || (!(this.move_vect.y >= 0) && !(this.transform.position.z > this.action_value.z))) {
                            this.move_vect.y = 0;
                            var position = this.transform.position;
                            position.z = this.action_value.z;
                            this.transform.position = position;
                        }
                    }
                    else {
                        if ((this.move_vect.y == 1) || (this.move_vect.y == -1)) {
                            if ((this.move_vect.x == 0) && !(this.transform.position.x >= this.action_value.x)) {
                                this.move_vect.x = this.move_speed * 0.1f;
                            }
                            else if ((this.move_vect.x == 0) && !(this.transform.position.x <= this.action_value.x)) {
                                this.move_vect.x = this.move_speed * -0.1f;
                            }
                            this.move_vect.x = this.move_vect.x * ((this.action_value.y - 1) * Time.deltaTime + 1);
                            if ((!(this.move_vect.x <= 0) && this.transform.position.x >= this.action_value.x) || (!(this.move_vect.x >= 0) && !(this.transform.position.x > this.action_value.x))) {
                                this.move_vect.x = 0;
                                var position = this.transform.position;
                                position.x = this.action_value.x;
                                this.transform.position = position;
                            }
                        }
                    }
                    this.controller.Move(new Vector3(this.move_vect.x, 0, this.move_vect.y) * this.move_speed * Time.deltaTime);
                }
            }
            else if (this.move_mode == "CRANK") {
                // Makes up to two right-angle turns. Moving along x and reaching or passing target
                // x, it turns along z toward action_value.z; moving along z and reaching target z,
                // it turns along x. Each turn increments action_cont.
                if ((this.action_cont <= 1) && ((this.move_vect.x == 1 && this.transform.position.x >= this.action_value.x) || (this.move_vect.x == -1 && !(this.transform.position.x > this.action_value.x)))) {
                    this.move_vect.x = 0;
                    if (!(this.transform.position.z >= this.action_value.z)) {
                        this.move_vect.y = 1;
                    }
                    else {
                        this.move_vect.y = -1;
                    }
                    this.action_cont++;
                }
                else if ((this.action_cont <= 1) && ((this.move_vect.y == 1 && this.transform.position.z >= this.action_value.z) || (this.move_vect.y == -1 && !(this.transform.position.z > this.action_value.z)))) {
                    this.move_vect.y = 0;
                    if (!(this.transform.position.x >= this.action_value.x)) {
                        this.move_vect.x = 1;
                    }
                    else {
                        this.move_vect.x = -1;
                    }
                    this.action_cont++;
                }
                else if ((this.action_cont == 2)) {
                    this.move_vect = this.start_vect;
                }
                if (this.is_red) {
                    if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                        this.controller.Move(new Vector3(this.move_vect.x, 0, this.move_vect.y) * this.move_speed * 0.016f);
                    }
                    else {
                        this.controller.Move(new Vector3(this.move_vect.x, 0, this.move_vect.y) * this.move_speed * Time.deltaTime / Time.timeScale);
                    }
                }
                else {
                    this.controller.Move(new Vector3(this.move_vect.x, 0, this.move_vect.y) * this.move_speed * Time.deltaTime);
                }
            }
            else if (this.move_mode == "CLOCKWISE") {
                // The angle in action_value.y advances move_speed degrees per second. While the
                // radius in action_value.z exceeds the minimum in action_value.x, it shrinks at
                // move_speed / 5 units per second, so the enemy spirals inward.
                if (this.is_red) {
                    if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                        this.action_value.y = this.action_value.y + this.move_speed * 0.016f;
                        if (!(this.action_value.x >= this.action_value.z)) {
                            this.action_value.z = this.action_value.z - this.move_speed / 5 * 0.016f;
                        }
                    }
                    else {
                        this.action_value.y = this.action_value.y + this.move_speed * Time.deltaTime / Time.timeScale;
                        if (!(this.action_value.x >= this.action_value.z)) {
                            this.action_value.z = this.action_value.z - this.move_speed / 5 * Time.deltaTime / Time.timeScale;
                        }
                    }
                }
                else {
                    this.action_value.y = this.action_value.y + this.move_speed * Time.deltaTime;
                    if (!(this.action_value.x >= this.action_value.z)) {
                        this.action_value.z = this.action_value.z - this.move_speed / 5 * Time.deltaTime;
                    }
                }
                // Move gets the offset from the current position to the point on the circle, so
                // the controller carries the enemy onto the circle each frame and still reports
                // collisions.
                this.controller.Move(new Vector3(Mathf.Sin(this.action_value.y * Mathf.Deg2Rad), 0, Mathf.Cos(this.action_value.y * Mathf.Deg2Rad)) * this.action_value.z - this.transform.position);
            }
            else if (this.move_mode == "UNCLOCKWISE") {
                // Mirror of CLOCKWISE, with the angle decreasing.
                if (this.is_red) {
                    if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                        this.action_value.y = this.action_value.y - this.move_speed * 0.016f;
                        if (!(this.action_value.x >= this.action_value.z)) {
                            this.action_value.z = this.action_value.z - this.move_speed / 5 * 0.016f;
                        }
                    }
                    else {
                        this.action_value.y = this.action_value.y - this.move_speed * Time.deltaTime / Time.timeScale;
                        if (!(this.action_value.x >= this.action_value.z)) {
                            this.action_value.z = this.action_value.z - this.move_speed / 5 * Time.deltaTime / Time.timeScale;
                        }
                    }
                }
                else {
                    this.action_value.y = this.action_value.y - this.move_speed * Time.deltaTime;
                    if (!(this.action_value.x >= this.action_value.z)) {
                        this.action_value.z = this.action_value.z - this.move_speed / 5 * Time.deltaTime;
                    }
                }
                this.controller.Move(new Vector3(Mathf.Sin(this.action_value.y * Mathf.Deg2Rad), 0, Mathf.Cos(this.action_value.y * Mathf.Deg2Rad)) * this.action_value.z - this.transform.position);
            }
            else if (this.move_mode == "SETPOSITION") {
                // Aim modes 1 and 2 keep moving along the heading indefinitely. Mode 0 stops once
                // within 1 unit of the target point, measured against a point at y = 0.
                if (((this.action_value.y == 1) || (this.action_value.y == 2) || ((this.action_value.y == 0) && !(Vector3.Distance(this.transform.position, new Vector3(this.action_value.x, 0, this.action_value.z)) < 1)))) {
                    if (this.action_value.y == 2) {
                        if (GameObject.Find("player_01") != null) {
                            // Mode 2 rewrites action_value with the player's x and z, keeps y at 2
                            // and re-aims every frame, so the path homes in on the player.
                            this.action_value = new Vector3(GameObject.Find("player_01").transform.position.x, 2, GameObject.Find("player_01").transform.position.z);
                            // This reduces to is_red or a time scale above 0.001, so ordinary
                            // enemies keep their last heading while time is nearly stopped.
                            if (this.is_red || (!this.is_red && !(Time.timeScale <= 0.001f))) {
                                this.transform.LookAt(GameObject.Find("player_01").transform);
                            }
                            this.start_vect.x = this.transform.eulerAngles.y;
                        }
                    }
                    if (this.is_red) {
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.controller.Move(new Vector3(Mathf.Sin(this.start_vect.x * Mathf.Deg2Rad), 0, Mathf.Cos(this.start_vect.x * Mathf.Deg2Rad)) * this.move_speed * 0.016f);
                        }
                        else {
                            this.controller.Move(new Vector3(Mathf.Sin(this.start_vect.x * Mathf.Deg2Rad), 0, Mathf.Cos(this.start_vect.x * Mathf.Deg2Rad)) * this.move_speed * Time.deltaTime / Time.timeScale);
                        }
                    }
                    else {
                        this.controller.Move(new Vector3(Mathf.Sin(this.start_vect.x * Mathf.Deg2Rad), 0, Mathf.Cos(this.start_vect.x * Mathf.Deg2Rad)) * this.move_speed * Time.deltaTime);
                    }
                }
            }
            if (this.shot_mode == "VOLLEY") {
                // Nothing fires until the start delay in x has counted down to zero in the else
                // branch below.
                if (!(this.attack_value.x > 0)) {
                    // Fires one shot whenever countdown y is at or below zero and shots remain in
                    // z, then resets y to shot_span. With shot_count 3, shot_span 0.2 and w 1.5,
                    // three shots go out 0.2 s apart, followed by a pause of about 1.5 s.
                    if ((this.attack_value.z >= 1) && !(this.attack_value.y > 0)) {
                        // The heading is the enemy's current facing, which look_player may have
                        // turned toward the player.
                        this.EnemyShot(this.transform.eulerAngles.y);
                        this.attack_value.z = this.attack_value.z - 1;
                        this.attack_value.y = this.shot_span;
                    }
                    else {
                        if ((this.attack_value.z >= 1) && !(this.attack_value.y <= 0)) {
                            if (this.is_red) {
                                if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                                    this.attack_value.y = this.attack_value.y - 0.016f;
                                }
                                else {
                                    this.attack_value.y = this.attack_value.y - Time.deltaTime / Time.timeScale;
                                }
                            }
                            else {
                                this.attack_value.y = this.attack_value.y - Time.deltaTime;
                            }
                        }
                        else if (!(this.attack_value.z > 0)) {
                            this.attack_value.z = this.shot_count;
                            this.attack_value.y = this.attack_value.w;
                        }
                    }
                }
                else {
                    if (this.is_red) {
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.attack_value.x = this.attack_value.x - 0.016f;
                        }
                        else {
                            this.attack_value.x = this.attack_value.x - Time.deltaTime / Time.timeScale;
                        }
                    }
                    else {
                        this.attack_value.x = this.attack_value.x - Time.deltaTime;
                    }
                }
            }
            else if (this.shot_mode == "POINTSHOT") {
                // After the delay, each burst fires z shots in one frame and then waits shot_span.
                // When the bursts in w reach zero, only the else branch runs, so firing stops for
                // good.
                if (((this.attack_value.x <= 0) && !(this.attack_value.w <= 0))) {
                    if (!(this.attack_value.y > 0)) {
                        // The loop compares an int with a float, so a fractional z such as 2.5
                        // fires 3 shots; all shots share one position and angle.
                        for (var i = 0; i < this.attack_value.z; i += 1) {
                            this.EnemyShot(this.transform.eulerAngles.y);
                        }
                        this.attack_value.w = this.attack_value.w - 1;
                        this.attack_value.y = this.shot_span;
                    }
                    else {
                        if (!(this.attack_value.y <= 0)) {
                            if (this.is_red) {
                                if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                                    this.attack_value.y = this.attack_value.y - 0.016f;
                                }
                                else {
                                    this.attack_value.y = this.attack_value.y - Time.deltaTime / Time.timeScale;
                                }
                            }
                            else {
                                this.attack_value.y = this.attack_value.y - Time.deltaTime;
                            }
                        }
                    }
                }
                else {
                    if (this.is_red) {
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.attack_value.x = this.attack_value.x - 0.016f;
                        }
                        else {
                            this.attack_value.x = this.attack_value.x - Time.deltaTime / Time.timeScale;
                        }
                    }
                    else {
                        this.attack_value.x = this.attack_value.x - Time.deltaTime;
                    }
                }
            }
            else if (this.shot_mode == "ARCSHOT") {
                // Fires z shots spread evenly across y degrees, centred on the facing, then waits
                // shot_span. Facing 180 with y = 60 and z = 4 gives 150, 170, 190 and 210.
                if (!(this.attack_value.x > 0)) {
                    // With z below 2, neither branch acts, so this pattern never fires.
                    if (((this.attack_value.w <= 0) && this.attack_value.z >= 2)) {
                        for (var i = 0; i < this.attack_value.z; i += 1) {
                            // The first and last shots sit exactly on the fan's edges; the rest
                            // are spaced y / (z − 1) apart.
                            if ((i == 0)) {
                                this.EnemyShot(this.transform.eulerAngles.y - this.attack_value.y / 2);
                            }
                            else {
                                if ((i == this.attack_value.z - 1)) {
                                    this.EnemyShot(this.transform.eulerAngles.y + this.attack_value.y / 2);
                                }
                                else {
                                    this.EnemyShot(this.transform.eulerAngles.y - this.attack_value.y / 2 + this.attack_value.y / (this.attack_value.z - 1) * i);
                                }
                            }
                        }
                        this.attack_value.w = this.shot_span;
                    }
                    else {
                        if (!(this.attack_value.w <= 0)) {
                            if (this.is_red) {
                                if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                                    this.attack_value.w = this.attack_value.w - 0.016f;
                                }
                                else {
                                    this.attack_value.w = this.attack_value.w - Time.deltaTime / Time.timeScale;
                                }
                            }
                            else {
                                this.attack_value.w = this.attack_value.w - Time.deltaTime;
                            }
                        }
                    }
                }
                else {
                    if (this.is_red) {
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.attack_value.x = this.attack_value.x - 0.016f;
                        }
                        else {
                            this.attack_value.x = this.attack_value.x - Time.deltaTime / Time.timeScale;
                        }
                    }
                    else {
                        this.attack_value.x = this.attack_value.x - Time.deltaTime;
                    }
                }
            }
            else if (this.shot_mode == "ARCVOLLEY-CW") {
                // Fires the ARCSHOT fan one shot at a time, shot_span apart, sweeping up from the
                // low-angle edge using index shot_count − z. Facing 0 with y = 60 and shot_count 3
                // gives −30, 0 and 30. Once z reaches zero nothing refills it.
                if (!(this.attack_value.x > 0)) {
                    if (((this.attack_value.w <= 0) && this.attack_value.z >= 1)) {
                        // Each angle is measured from the facing at the moment of that shot, so a
                        // turning enemy bends the sweep.
                        this.EnemyShot(this.transform.eulerAngles.y - this.attack_value.y / 2 + this.attack_value.y / (this.shot_count - 1) * (this.shot_count - this.attack_value.z));
                        this.attack_value.w = this.shot_span;
                        this.attack_value.z = this.attack_value.z - 1;
                    }
                    else {
                        if (!(this.attack_value.w <= 0)) {
                            if (this.is_red) {
                                if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                                    this.attack_value.w = this.attack_value.w - 0.016f;
                                }
                                else {
                                    this.attack_value.w = this.attack_value.w - Time.deltaTime / Time.timeScale;
                                }
                            }
                            else {
                                this.attack_value.w = this.attack_value.w - Time.deltaTime;
                            }
                        }
                    }
                }
                else {
                    if (this.is_red) {
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.attack_value.x = this.attack_value.x - 0.016f;
                        }
                        else {
                            this.attack_value.x = this.attack_value.x - Time.deltaTime / Time.timeScale;
                        }
                    }
                    else {
                        this.attack_value.x = this.attack_value.x - Time.deltaTime;
                    }
                }
            }
            else if (this.shot_mode == "ARCVOLLEY-UC") {
                // Mirror of ARCVOLLEY-CW, starting from the high-angle edge: facing 0, y = 60 and
                // shot_count 3 give 30, 0 and −30.
                if (!(this.attack_value.x > 0)) {
                    if (((this.attack_value.w <= 0) && this.attack_value.z >= 1)) {
                        this.EnemyShot(this.transform.eulerAngles.y + this.attack_value.y / 2 - this.attack_value.y / (this.shot_count - 1) * (this.shot_count - this.attack_value.z));
                        this.attack_value.w = this.shot_span;
                        this.attack_value.z = this.attack_value.z - 1;
                    }
                    else {
                        if (!(this.attack_value.w <= 0)) {
                            if (this.is_red) {
                                if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                                    this.attack_value.w = this.attack_value.w - 0.016f;
                                }
                                else {
                                    this.attack_value.w = this.attack_value.w - Time.deltaTime / Time.timeScale;
                                }
                            }
                            else {
                                this.attack_value.w = this.attack_value.w - Time.deltaTime;
                            }
                        }
                    }
                }
                else {
                    if (this.is_red) {
                        if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                            this.attack_value.x = this.attack_value.x - 0.016f;
                        }
                        else {
                            this.attack_value.x = this.attack_value.x - Time.deltaTime / Time.timeScale;
                        }
                    }
                    else {
                        this.attack_value.x = this.attack_value.x - Time.deltaTime;
                    }
                }
            }
        }
        else {
            // With life_limit spent, the enemy moves straight along getout_act_vector degrees at
            // getout_act_speed, using the same timing rules as the other moves.
            if (this.is_red) {
                if (!(Time.deltaTime / Time.timeScale < 0.2f)) {
                    this.controller.Move(new Vector3(Mathf.Sin(this.getout_act_vector * Mathf.Deg2Rad), 0, Mathf.Cos(this.getout_act_vector * Mathf.Deg2Rad)) * this.getout_act_speed * 0.016f);
                }
                else {
                    this.controller.Move(new Vector3(Mathf.Sin(this.getout_act_vector * Mathf.Deg2Rad), 0, Mathf.Cos(this.getout_act_vector * Mathf.Deg2Rad)) * this.getout_act_speed * Time.deltaTime / Time.timeScale);
                }
            }
            else {
                this.controller.Move(new Vector3(Mathf.Sin(this.getout_act_vector * Mathf.Deg2Rad), 0, Mathf.Cos(this.getout_act_vector * Mathf.Deg2Rad)) * this.getout_act_speed * Time.deltaTime);
            }
        }
        // Faces the player each frame while enabled; HitDamage clears the flag on the first lethal
        // hit. Ordinary enemies skip this while the time scale is 0.001 or less.
        if (this.look_player) {
            if (this.is_red || (!this.is_red && !(Time.timeScale <= 0.001f))) {
                if (GameObject.Find("player_01") != null) {
                    this.transform.LookAt(GameObject.Find("player_01").transform);
                }
            }
        }
        // With my_hp at or below zero, add_time counts down. HitDamage resets it on each further
        // hit, so continued hits postpone destruction while each reset gets shorter.
        if ((!this.dead_ok && !(this.my_hp > 0))) {
            if (this.is_red) {
                // The is_red delay uses unscaled time without the 0.016 fallback used elsewhere.
                this.add_time -= Time.deltaTime / Time.timeScale;
            }
            else {
                this.add_time -= Time.deltaTime;
            }
            if (!(this.add_time > 0)) {
                // Destruction happens on a later frame, in the branch below.
                this.dead_ok = true;
            }
        }
        else if (this.dead_ok && !(this.my_hp > 0)) {
            // After destroy_effect, the hit tier scales both payouts: under 6 hits keeps them,
            // 6–11 doubles, 12–17 ×4, 18–23 ×8, 24–29 ×16 and 30 or more ×32. With shotdown_sore
            // 100 and 13 hits, the payout becomes 400.
            GameObject.Instantiate(this.destroy_effect, this.transform.position, this.transform.rotation);
            if (this.add_hit_count >= 6 && this.add_hit_count < 12) {
                this.shotdown_sore = (int)(this.shotdown_sore * 2f);
                this.stotdown_cont *= 2;
            }
            else if (this.add_hit_count >= 12 && this.add_hit_count < 18) {
                this.shotdown_sore = (int)(this.shotdown_sore * 4f);
                this.stotdown_cont *= 4;
            }
            else if (this.add_hit_count >= 18 && this.add_hit_count < 24) {
                this.shotdown_sore = (int)(this.shotdown_sore * 8f);
                this.stotdown_cont *= 8;
            }
            else if (this.add_hit_count >= 24 && this.add_hit_count < 30) {
                this.shotdown_sore = (int)(this.shotdown_sore * 16f);
                this.stotdown_cont *= 16;
            }
            else if (this.add_hit_count >= 30) {
                this.shotdown_sore = (int)(this.shotdown_sore * 32f);
                this.stotdown_cont *= 32;
            }
            ((combo_count_script)GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))).ComboCheck(this.gameObject.tag);
            ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point = (int)(((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point + this.shotdown_sore * ((combo_count_script)GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))).now_bonus);
            // now_bonus is read only after ComboCheck has been called with this object's tag. The
            // score is raised by shotdown_sore × now_bonus, truncated to int. BomLimitDown is
            // skipped when no player object exists.
            if (GameObject.Find("player_01") != null) {
                ((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).BomLimitDown(this.stotdown_cont * ((combo_count_script)GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))).now_bonus);
            }
            // These copies spawn at the enemy's position and rotation without any angle being set,
            // unlike the shots from EnemyShot.
            if (this.last_shooting) {
                for (var j = 0; j < 3; j += 1) {
                    GameObject.Instantiate(this.last_shoot_amo, this.transform.position, this.transform.rotation);
                }
            }
            // This branch and OnControllerColliderHit are the only places the enemy removes
            // itself.
            UnityEngine.Object.Destroy(this.gameObject);
        }
    }
    
    /// <summary>
    /// Lowers my_hp by AtcPoint. At zero or below, the first such hit spawns pre_deth_effect and
    /// clears move_mode, shot_mode and look_player, which stops patterned movement and firing.
    /// Every hit at zero or below counts toward add_hit_count.
    /// </summary>
    public virtual void HitDamage(float AtcPoint) {
        this.my_hp -= AtcPoint;
        if (!(this.my_hp > 0)) {
            if (this.first_dead) {
                this.first_dead = false;
                GameObject.Instantiate(this.pre_deth_effect, this.transform.position, this.transform.rotation);
                this.move_mode = "NON";
                this.shot_mode = "NON";
                this.look_player = false;
            }
            // Hits keep counting while the object lives, since Update destroys it only after
            // add_time has run out.
            this.add_hit_count++;
            // OnBonusEffect receives the new tier, 0 to 4, only when add_hit_count equals the
            // threshold and the previous tier has already been shown; the += passes the
            // incremented value.
            if (this.bonus_count == -1 && this.add_hit_count == 6) {
                ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).OnBonusEffect(this.bonus_count += 1, this.transform.position, 0);
            }
            else if (this.bonus_count == 0 && this.add_hit_count == 12) {
                ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).OnBonusEffect(this.bonus_count += 1, this.transform.position, 0);
            }
            else if (this.bonus_count == 1 && this.add_hit_count == 18) {
                ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).OnBonusEffect(this.bonus_count += 1, this.transform.position, 0);
            }
            else if (this.bonus_count == 2 && this.add_hit_count == 24) {
                ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).OnBonusEffect(this.bonus_count += 1, this.transform.position, 0);
            }
            else if (this.bonus_count == 3 && this.add_hit_count == 30) {
                ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).OnBonusEffect(this.bonus_count += 1, this.transform.position, 0);
                // Zeroing here makes add_time zero on this same hit, so Update sets dead_ok on the
                // next frame and destroys the object on the frame after.
                this.add_time_abso = 0;
            }
            // Restarts the countdown, then shrinks the value the next reset will use by 5%.
            this.add_time = this.add_time_abso;
            this.add_time_abso *= 0.95f;
        }
    }
    
    /// <summary>
    /// Spawns shot_amo at this enemy's position and rotation. If the spawn has an enemy_amo_script,
    /// it is handed the heading in degrees.
    /// </summary>
    public virtual void EnemyShot(float move_angle) {
        GameObject shot = ((GameObject)GameObject.Instantiate(this.shot_amo, this.transform.position, this.transform.rotation));
        if (shot.GetComponent(typeof(enemy_amo_script)) != null) {
            ((enemy_amo_script)shot.GetComponent(typeof(enemy_amo_script))).move_angle = move_angle;
        }
    }
    
    /// <summary>
    /// Unity calls this when the controller hits something during Move. Layers 0 and 15 destroy the
    /// enemy at once, with no death effect and no score; layer 9 calls ImDeth on the player unless
    /// is_imotal is set.
    /// </summary>
    public virtual void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit) {
        if (hit.gameObject.layer == 0 || hit.gameObject.layer == 15) {
            UnityEngine.Object.Destroy(this.gameObject);
        }
        else if (hit.gameObject.layer == 9) {
            if (GameObject.Find("player_01") != null && !((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).is_imotal) {
                ((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).ImDeth();
            }
        }
    }
}
