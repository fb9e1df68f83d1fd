/*
 * Scenario object pin that tracks a target through the active navigator. A Movable pin gets a new
 * position and distance each frame and is moved on the map; other pins only have their distance
 * refreshed. It shows the selected, detailed or mini look like the other scenario pins and, while
 * selected, prints the distance.
 */
using UnityEngine;

public class PinScenarioObjectMoving : PinSelectable {

    public GameObject GoMini;
	/// <summary>
	/// Receives the navigator's distance, written only while the pin is selected.
	/// </summary>
	public TextMesh Distance;
	/// <summary>
	/// When false, the pin stays where it is.
	/// </summary>
	public bool Movable;

	protected override void Awake () {
		base.Awake ();
		
		GoNormal.SetActive (false);
		
		if (Title != null)
			Title.SetActive (false);
		
		if (Description != null)
			Description.SetActive (false);
		
		GoMini.SetActive(false);
	}
	
	protected override void Start () {
		
		string description = MapPin.Description;
		// Labels over 20 characters are cut to their first 18 plus "..".
		if (!string.IsNullOrEmpty(description) && description.Length > 20) {
			description = description.Substring(0, 18) + "..";
		}
		if (Description != null)
			Description.GetComponent<TextMesh> ().text = description;
		
		if (!Selected){
            if (zoomDetailed)
            {
                GoNormal.SetActive(true);

                if (Title != null)
                    Title.SetActive(true);

                if (Description != null)
                    Description.SetActive(true);

                GoMini.SetActive(false);
            }
            else
            {
                GoNormal.SetActive(false);
                
                if (Title != null)
                    Title.SetActive(false);
                
                if (Description != null)
                    Description.SetActive(false);
                
                GoMini.SetActive(true);
            }
		}else{
			
			GoSelected.SetActive (true);
			GoNormal.SetActive (false);	
			GoMini.SetActive(false);
			
			if (Title != null)
				Title.SetActive (true);
			
			if (Description != null)
				Description.SetActive (true);
		}
	}
	
	public override bool Selected {
		get {
			return base.Selected;
		}
		set {
			
			// Sets the inherited field and switches the look at once rather than waiting for
			// Update.
			selected = value;
			
			if (selected){
				
				GoSelected.SetActive (true);
				GoNormal.SetActive (false);				
				GoMini.SetActive(false);
				
				if (Title != null)
					Title.SetActive (true);
				
				if (Description != null)
					Description.SetActive (true);
				
			}else{
				
				GoSelected.SetActive (false);
				
				if (zoomDetailed) {
					GoNormal.SetActive (true);
					
					if (Title != null)
						Title.SetActive (true);
					
					if (Description != null)
						Description.SetActive (true);
					
                    GoMini.SetActive(false);
				} else {
					GoNormal.SetActive (false);
					
					if (Title != null)
						Title.SetActive (false);
					
					if (Description != null)
						Description.SetActive (false);
					
                    GoMini.SetActive(true);
				}			
			}
		}
	}
	
	protected override void Update ()
	{
		base.Update ();
		
		float distance;
		
		if( Movable ){
			// The navigator returns the updated pin, which is reassigned; the MapPin setter
			// refreshes labels and area only when it is a different object.
			MapPin = RNavigator.ActiveNavigator.UpdateMapPinPosition( MapPin, out distance );
			// The position is recomputed from the new coordinates because the pin itself has
			// moved.
			transform.position = MapManager.ActiveMapManager.CalculatePosition(MapPin.Latitude,MapPin.Longitude);
		}else{
			MapPin = RNavigator.ActiveNavigator.UpdateMapPinDistance( MapPin, out distance );
		}
		
		// Unselected pins follow zoom like the other scenario pins; selected ones keep the
		// setter's look.
		if (!Selected) {
			if (zoomDetailed) {
				GoNormal.SetActive (true);
				
				if (Title != null)
					Title.SetActive (true);
				
				if (Description != null)
					Description.SetActive (true);
				
                GoMini.SetActive(false);
			} else {
				GoNormal.SetActive (false);
				
				if (Title != null)
					Title.SetActive (false);
				
				if (Description != null)
					Description.SetActive (false);
				
                GoMini.SetActive(true);
			}
		}else{
			// One decimal, e.g. 12.36 becomes "12.4"; unselected pins leave the text as it was.
			Distance.text = string.Format ("{0:0.0}", distance);
		}
	}
	

}
