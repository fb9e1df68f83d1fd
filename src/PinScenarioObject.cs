/*
 * Scenario object pin with three looks. Selected shows GoSelected with title and description;
 * unselected at detailed zoom shows GoNormal with labels; unselected at far zoom shows only
 * GoMini. Awake hides everything and Start picks the first look. The Selected setter switches the
 * look on a selection change, and Update reapplies the unselected look each frame as zoomDetailed
 * changes.
 */
using UnityEngine;

public class PinScenarioObject : PinSelectable {

    public GameObject GoMini;

	protected override void Awake () {
		base.Awake ();
		
		// Hidden until Start chooses the look.
		GoNormal.SetActive (false);
		
		if (Title != null)
			Title.SetActive (false);
		
		if (Description != null)
			Description.SetActive (false);
		
		// GoMini is required; Title and Description may be null.
		GoMini.SetActive(false);
	}
	
	protected override void Start () {
		
		string description = MapPin.Description;
		// Texts over 20 characters keep their first 18 plus "..", so 25 characters become 20.
		if( !string.IsNullOrEmpty( description ) )
			if (description.Length > 20) {
				description = description.Substring (0, 18) + "..";
			}
		if (Description != null)
			Description.GetComponent<TextMesh> ().text = description;
		
		if (Selected){
			
			GoSelected.SetActive (true);
			GoNormal.SetActive (false);
			
			GoMini.SetActive(false);
			
			if (Title != null)
				Title.SetActive (true);
			
			if (Description != null)
				Description.SetActive (true);
		
		}else{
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
		}
	}

	public override bool Selected {
		get {
			return base.Selected;
		}
		set {
			
			// Writes the base field directly, then switches visuals; GoSelected is hidden only
			// when the pin is deselected.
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

				// Deselecting falls back to the same zoom-dependent look that Update applies.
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

    protected override void Update()
    {
        base.Update();

        // base.Update has just refreshed zoomDetailed; selected pins keep the look the setter gave
        // them.
        if (!Selected)
        {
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
        }
    }
}
