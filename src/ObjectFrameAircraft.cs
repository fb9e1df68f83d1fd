using UnityEngine;

public class ObjectFrameAircraft : ObjectFrame
{
	public eAereoState StatoAereo = eAereoState.NONE; // Stato Singolo Aereo
        public float AsseH; // Asse Roll
        public float AsseV; // Asse Pitch
        public float Potenza; // Potenza Motore
        public float Airbrake; // Freno Aerodinamico
        public Vector3 CameraGroupPosition;
        public Vector3 CameraGroupEulerAngles;
        public bool HookVisible;
        public bool RefuelVisible;
        public eGearState GearState; // Stato Gear abbassato/alzato
        public float EnginesAngle; // Angolo Ugelli Fenice
        /// <summary>
        /// For the Tornado this stays between -40 and 0, where its sweep snaps.
        /// </summary>
        public float WingsAngle; // Angolo Ali Tornado/AV8B
        /// <summary>
        /// Bands of this value set Tornado stall speed and drag.
        /// </summary>
        public float Flaps; // Posizione corrente Flaps per il frame


}
