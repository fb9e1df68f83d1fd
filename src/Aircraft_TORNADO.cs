/*
 * Drives the swing-wing animation of this aircraft. AnimWingsDown and AnimWingsUp set flight
 * values, swap the shadow projector material, flag a transition and record weapon positions.
 * FixedUpdate then steps the wing angle on each physics tick until it passes its limit. While the
 * wings move, the Weapons group slides along z, and each outboard weapon slides along x: toward
 * the centerline when sweeping to -40 and away from it when returning to 0. SetFlaps separately
 * maps the flap position to stall speed and aerodynamic coefficients in fixed bands.
 */
using UnityEngine;
using System.Collections.Generic;

public class Aircraft_TORNADO : Aircraft
{
    /// <summary>
    /// Shadow material applied when the wings go up; Shadow_Tornado2 is the one applied when they
    /// go down.
    /// </summary>
    public Material Shadow_Tornado1;
        public Material Shadow_Tornado2;

        /// <summary>
        /// True only while a wing transition is under way; FixedUpdate steps the wings and weapons
        /// only then, and clears it once the angle passes its limit.
        /// </summary>
        private bool moving = false;

        private GameObject Weapons;
        /// <summary>
        /// Weapons group local position captured on the first initialization; zPos starts from its
        /// z and is shifted each tick, while x and y are always taken from here.
        /// </summary>
        private Vector3 WsPosition;
        private float zPos;

        /// <summary>
        /// One entry per Rigidbody under Weapons, holding the object and its first recorded local x
        /// and z.
        /// </summary>
        private List<MngWeaponMove> lstWeapons;

        private bool _Initialized;

        /// <summary>
        /// Z speed of the Weapons group in units per second; at the 10 degrees per second wing
        /// rate, a 40-degree sweep takes about 4 s, so the group moves about 1.24 units.
        /// </summary>
        private float goBackParameter = 0.31f;
            private float goNearPlaneParameter = 0.34f; // initialX grande decrementa, initialX piccola incrementa

        void initWeaponsPosition()
        {        
           // The Weapons group is looked up under the level's active aircraft, not under this
           // component's own object.
           Weapons = Master.FindGO (Level.ActiveLevel.ActiveAircraft.gameObject, "Weapons");
           // On later calls only the object references are rebound, matched by child order, so
           // initialX, initialZ and WsPosition keep the values from the first call, and the
           // end-of-sweep reset returns weapons to those.
           if (this._Initialized == true) {
               int i = 0;
               foreach (Rigidbody r in Weapons.GetComponentsInChildren<Rigidbody>()) {
                   this.lstWeapons [i++].WeaponMove = r.transform.gameObject;
               }
               return;
           }

           // First call: record the resting positions used as the reset target when the wings come
           // fully up.
           this.WsPosition = Weapons.transform.localPosition;
           this.zPos = this.WsPosition.z;

           lstWeapons = new List<MngWeaponMove> ();
           foreach (Rigidbody r in Weapons.GetComponentsInChildren<Rigidbody>()) {
               MngWeaponMove mngWeaponMove = new MngWeaponMove ();
               mngWeaponMove.WeaponMove = r.transform.gameObject;
               mngWeaponMove.initialX = r.transform.localPosition.x;
               mngWeaponMove.initialZ = r.transform.localPosition.z;
               this.lstWeapons.Add (mngWeaponMove);
           }
            this._Initialized = true;        
        }


        protected override void FixedUpdate()
        {

            float absWeaponX;
            float factorAjust = 0.0f;

            // Base physics runs first on every tick; the wing step below only adds to it.
            base.FixedUpdate();
            
            if (this.moving) {
                switch (this.WingsState) {
                case eGearState.TOUP:
                        // The up sweep climbs from about -40; once the angle exceeds 0, it is
                        // snapped to exactly 0 and the group and each weapon are put back on their
                        // recorded x and z, discarding any accumulated drift.
                        if (this.WingsAngle > 0) {
                            this.AileronRudder = false;
                            this.WingsState = eGearState.UP;
                            this.moving = false;
                            this.SetWings (0);
                            this.Weapons.transform.localPosition = this.WsPosition;

                            foreach (MngWeaponMove mngWeaponMove in lstWeapons) {
                                // Entries whose object is gone are skipped.
                                if (mngWeaponMove.WeaponMove != null) {
                                    mngWeaponMove.WeaponMove.transform.localPosition = new Vector3 (mngWeaponMove.initialX, mngWeaponMove.WeaponMove.transform.localPosition.y, mngWeaponMove.initialZ);
                                }
                            }


                        } else {
                            // Each tick adds 10 degrees per second to the angle and pushes the
                            // weapons group back by goBackParameter per second.
                            this.SetWings (this.WingsAngle + Time.deltaTime * 10.0f); 
                            zPos = zPos + Time.deltaTime * goBackParameter;
                            this.Weapons.transform.localPosition = new Vector3(this.WsPosition.x, this.WsPosition.y, this.zPos);

                            foreach (MngWeaponMove mngWeaponMove in lstWeapons) {
                                        // Weapons within 0.7 of the centerline stay put. Speed
                                        // along x is goNearPlaneParameter plus an adjustment: |x|
                                        // > 3 gives 0.37, |x| < 2 gives 0.29, otherwise 0.34 per
                                        // second. For example, a weapon at x = 3.5 moves roughly
                                        // 1.48 over about 4 s.
                                        absWeaponX = Mathf.Abs (mngWeaponMove.initialX);
                                        if (absWeaponX > 0.7) {
                                            if(absWeaponX > 3)
                                                factorAjust = 0.03f;
                                            else if (absWeaponX < 2)
                                                factorAjust = -0.05f;
                                            else
                                                factorAjust = 0.0f;

                                            // On the up sweep, positive-x weapons move to larger x
                                            // and negative-x ones to smaller x, away from the
                                            // centerline.
                                            if (mngWeaponMove.initialX > 0) {
                                                if (mngWeaponMove.WeaponMove != null) {
                                                    mngWeaponMove.WeaponMove.transform.localPosition = new Vector3 (mngWeaponMove.WeaponMove.transform.localPosition.x + Time.deltaTime * (goNearPlaneParameter + factorAjust), mngWeaponMove.WeaponMove.transform.localPosition.y, mngWeaponMove.WeaponMove.transform.localPosition.z);
                                                }
                                            } else {
                                                if (mngWeaponMove.WeaponMove != null) {
                                                    mngWeaponMove.WeaponMove.transform.localPosition = new Vector3 (mngWeaponMove.WeaponMove.transform.localPosition.x - Time.deltaTime * (goNearPlaneParameter + factorAjust), mngWeaponMove.WeaponMove.transform.localPosition.y, mngWeaponMove.WeaponMove.transform.localPosition.z);
                                                }
                                            }
                                        }
                            }
                        }
                    break;
                case eGearState.TODOWN:
                        // The down sweep ends once the angle drops below -40; it is snapped to
                        // -40, but unlike the up sweep, the weapon positions are left where the
                        // stepping put them.
                        if (this.WingsAngle < -40) {
                            this.AileronRudder = true;
                            this.WingsState = eGearState.DOWN;
                            this.moving = false;
                            this.SetWings (-40);
                            this.goAileronLeft.transform.localEulerAngles = new Vector3 (0, this.goAileronLeft.transform.localEulerAngles.y, this.goAileronLeft.transform.localEulerAngles.z); // serve a riallineare i flap aileron sul bordo d'attacco
                            this.goAileronRight.transform.localEulerAngles = new Vector3 (0, this.goAileronRight.transform.localEulerAngles.y, this.goAileronRight.transform.localEulerAngles.z);
                        } else {
                            // Mirror of the up branch: the angle and the group's z decrease at the
                            // same rates.
                            this.SetWings (this.WingsAngle - Time.deltaTime * 10.0f);   
                            zPos = zPos - Time.deltaTime * goBackParameter;
                            this.Weapons.transform.localPosition = new Vector3(this.WsPosition.x, this.WsPosition.y, this.zPos);

                                foreach (MngWeaponMove mngWeaponMove in lstWeapons) {
                                    absWeaponX = Mathf.Abs (mngWeaponMove.initialX);
                                    if (absWeaponX > 0.7) {
                                        if(absWeaponX > 3)
                                            factorAjust = 0.03f;
                                        else if (absWeaponX < 2)
                                            factorAjust = -0.05f;
                                        else
                                            factorAjust = 0.0f;

                                        // Here the sign is reversed, so each outboard weapon moves
                                        // toward the centerline.
                                        if (mngWeaponMove.initialX > 0) {
                                            if (mngWeaponMove.WeaponMove != null) {
                                                mngWeaponMove.WeaponMove.transform.localPosition = new Vector3 (mngWeaponMove.WeaponMove.transform.localPosition.x - Time.deltaTime * (goNearPlaneParameter + factorAjust), mngWeaponMove.WeaponMove.transform.localPosition.y, mngWeaponMove.WeaponMove.transform.localPosition.z);
                                            }
                                        } else {
                                            if (mngWeaponMove.WeaponMove != null) {
                                                mngWeaponMove.WeaponMove.transform.localPosition = new Vector3 (mngWeaponMove.WeaponMove.transform.localPosition.x + Time.deltaTime * (goNearPlaneParameter + factorAjust), mngWeaponMove.WeaponMove.transform.localPosition.y, mngWeaponMove.WeaponMove.transform.localPosition.z);
                                            }
                                        }
                                    }
                                }
                        }
                    break;
                }
            }

        }

        /// <summary>
        /// Bands by flap value: below 5 gives stall 70; 5 to 12.5 gives 68; 12.5 to 20 gives 66
        /// with coefficients 5.0 and 0.1; 20 to 32.5 gives 64, 7 and 0.15; 32.5 and up gives 60, 9
        /// and 0.2. For example, Value 15 sets 66, 5.0 and 0.1. A NaN value matches no band and
        /// leaves all three fields unchanged.
        /// </summary>
        public override void SetFlaps(float Value)
        {
            // Base runs first, so the three fields set below replace any values it assigns to
            // them.
            base.SetFlaps (Value);
            if (Value < 5.0f) {
                this.StallSpeed = 70;
                this.CoefficienteAerodinamica = 3.4f;
                this.CoefficientePortanzaFlap = 0.0f;
            } else if (Value >= 5.0f && Value< 12.5f) {
                this.StallSpeed = 68;
                this.CoefficienteAerodinamica = 3.4f;
                this.CoefficientePortanzaFlap = 0.0f;
            } else if (Value >= 12.5f && Value < 20f) {
                this.StallSpeed = 66;
                this.CoefficienteAerodinamica = 5.0f;
                this.CoefficientePortanzaFlap = 0.1f;
            } else if (Value >= 20f && Value < 32.5f) {
                this.StallSpeed = 64;
                this.CoefficienteAerodinamica = 7f;
                this.CoefficientePortanzaFlap = 0.15f;
            } else if (Value >= 32.5f) {
                this.StallSpeed = 60;
                this.CoefficienteAerodinamica = 9f;
                this.CoefficientePortanzaFlap = 0.2f;
            }
        }

        /// <summary>
        /// Starts the sweep to -40 only while playing and unpaused; otherwise the call has no
        /// effect. It sets a higher stall speed of 80 and a lower coefficient of 2.7 than the up
        /// state, and any later SetFlaps call overwrites both.
        /// </summary>
        public override void AnimWingsDown()
        {
        if (Master.GameState == eGameState.PLAYING && Master.Paused == false) {
            Level.ActiveLevel.Shadow.GetComponent<Projector> ().material = this.Shadow_Tornado2;
            this.StallSpeed = 80;
            this.CoefficienteAerodinamica = 2.7f;
            this.SpeedFactorH = 0.9f;
            this.SpeedFactorV = 0.9f;
            this.WingsState = eGearState.TODOWN;
            this.moving = true;
            // Must run before the next FixedUpdate, which reads Weapons, WsPosition and
            // lstWeapons.
            this.initWeaponsPosition ();
        }
        }

        /// <summary>
        /// Starts the return to 0 under the same playing-and-unpaused guard, restoring 70 and 3.4,
        /// the same values SetFlaps uses below 5.
        /// </summary>
        public override void AnimWingsUp()
        {
        if (Master.GameState == eGameState.PLAYING && Master.Paused == false) {
            Level.ActiveLevel.Shadow.GetComponent<Projector> ().material = this.Shadow_Tornado1;
            this.StallSpeed = 70;
            this.CoefficienteAerodinamica = 3.4f;
            this.SpeedFactorH = 0.8f;
            this.SpeedFactorV = 0.8f;          
            this.WingsState = eGearState.TOUP;
            this.moving = true;
            this.initWeaponsPosition ();
        }
        }


}
