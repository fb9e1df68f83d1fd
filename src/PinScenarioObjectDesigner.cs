/*
 * Draggable designer pin for a scenario object. It shows the same three looks as the other
 * scenario pins (selected, detailed and mini). It writes a moved position back to the matching
 * scenario object and checks whether that object's type may stand on the chosen spot. Update
 * reapplies the look every frame for selected and unselected pins alike, so a selection change
 * shows within a frame.
 */
using UnityEngine;
using System.Linq;

public class PinScenarioObjectDesigner : PinMovable {

    public GameObject GoMini;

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
		// Longer than 20 characters: the first 18 plus "..", so the label is at most 20
		// characters.
		if (!string.IsNullOrEmpty(description) && description.Length > 20) {
			description = description.Substring(0, 18) + "..";
		}
		if (Description != null)
			Description.GetComponent<TextMesh> ().text = description;
		
		// Unselected pins get GoNormal with labels when zoomed in, and only GoMini otherwise.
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
	
	protected override void Update ()
	{
		// Runs first so zoomDetailed reflects this frame's camera size.
		base.Update ();
		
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
                    Title.SetActive(false);

                if (Description != null)
                    Description.SetActive(false);

                GoMini.SetActive(true);
			}
		} else {
			GoSelected.SetActive (true);
			GoNormal.SetActive (false);
			GoMini.SetActive(false);

			if (Title != null)
				Title.SetActive (true);

			if (Description != null)
				Description.SetActive (true);
		}
	}

	public override void PositionChanged () {
		// Matched by ID against the pin's Id; with no match nothing is written.
		MngScenarioObject scenarioObject = Master.CurrentMngScenario.ScenarioObjects.FirstOrDefault (a => a.ID == MapPin.Id);
		if (scenarioObject != null) {
			// Rounded to four decimals, e.g. 51.50073 becomes 51.5007.
			scenarioObject.Latitude = (float)System.Math.Round(MapPin.Latitude,4);
			scenarioObject.Longitude = (float)System.Math.Round(MapPin.Longitude,4);
		}
	}

	public override PositionValidity IsPositionValid(){
		// Starts VALID: CAR, PLT, SHP and ECA must be in water, TNK must be on land, and any other
		// resource name stays VALID.
		PositionValidity validity = PositionValidity.VALID;

		MngScenarioObject scenarioObject = Master.CurrentMngScenario.ScenarioObjects.FirstOrDefault (a => a.ID == MapPin.Id);

		// The water test uses the builder view manager's InWater at the pin's latitude and
		// longitude.
		if( scenarioObject.ResourceName=="CAR" || scenarioObject.ResourceName=="PLT" || scenarioObject.ResourceName=="SHP" || scenarioObject.ResourceName=="ECA"){
			if( !ViewMaster.ActiveViewManager.GetComponent<ViewManagerBuilderBase>().InWater( MapPin.Latitude, MapPin.Longitude )){
				validity = PositionValidity.INVALID_NEED_WATER;
			}
		}

		if (scenarioObject.ResourceName == "TNK") {
			if( ViewMaster.ActiveViewManager.GetComponent<ViewManagerBuilderBase>().InWater( MapPin.Latitude, MapPin.Longitude )){
				validity = PositionValidity.INVALID_NEED_GROUND;
			}
		}
		
		return validity;
	}
}
