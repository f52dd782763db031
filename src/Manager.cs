/*
 * Shows one vehicle at a time from the objects array, cycles through them with Next and Previous,
 * and starts scene 1 with the chosen vehicle and level stored in static fields of other classes.
 * The chosen body and rim color indices persist in PlayerPrefs under "car" and "rim" and are
 * reapplied in Start and, for body colors, whenever the vehicle changes. carColor only records a
 * target color and raises isColorChanged, and Update then blends the matching shared material
 * toward that target a little each frame. Every path reads the shared activeObject, so Start calls
 * SetActiveObject before applying saved colors, and it fetches the two CanvasGroups that the
 * color-panel toggles need.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Manager : MonoBehaviour {



	/// <summary>
	/// Selectable vehicles; exactly one is active at a time, and the index below picks it, wrapping
	/// at both ends in Next and Previous.
	/// </summary>
	public GameObject[] objects;

	/// <summary>
	/// Starts at 0 by default, so Start shows objects[0]; the Level methods pass this value on as
	/// the selected car index.
	/// </summary>
	private int activeObjectIdx;

	/// <summary>
	/// Body materials picked by name in GetMaterialForCar; the truck path in Update uses entries 4,
	/// 5 and 6 directly, so the array needs at least 8 entries for every name branch.
	/// </summary>
	public Material[] car_materials;

	/// <summary>
	/// Rim materials; carRimColor colors entries 4 and 5 for a truck and 6 and 7 for an atv, and
	/// GetMaterialForCarRim returns the others.
	/// </summary>
	public Material[] car_rims_materials;

	private GameObject activeObject;

	private Quaternion originalRotation;

	/// <summary>
	/// Camera local position captured in Start and restored whenever a vehicle without a fixed
	/// camera placement is shown.
	/// </summary>
	private Vector3 localCameraPosition = Vector3.zero;

	private float size;

    /// <summary>
    /// Widened each frame by doLight and reset to a narrow cone by Next and Previous.
    /// </summary>
    public Light lightSpot;

	public float cameraDistance = 15f;

	public float turnAnglePerSecond = 90f;

	public Vector3 cameraOffset = new Vector3(0,1,0);

	private int totalVertexCount;

	private int totalTriangles;

	private int lodCount;

	private int meshCount;

    public GameObject colorChassis, colorWheels, hideUIGameObject;
    public Text colorChassisText, colorWheelsText;
    /// <summary>
    /// Fetched at the end of Start; the toggle methods read their alpha to decide whether a panel
    /// is showing, so those toggles work only after Start.
    /// </summary>
    CanvasGroup colorChassisCanvasGroup, colorRimsCanvasGroup;

    /// <summary>
    /// Target body color set by carColor and blended toward in Update.
    /// </summary>
    public Color colorChanged;
    /// <summary>
    /// True while Update should keep blending the body material toward colorChanged.
    /// </summary>
    public bool isColorChanged;

    public GameObject  doorsControlImage, upWeeelsImage, colorsPane, levels;

	/// <summary>
	/// Restores the saved selection: shows the first vehicle, sets the color pane, seeds missing
	/// preferences and reapplies the stored body and rim colors.
	/// </summary>
	void Start () {
		// Captured before any vehicle switch moves the camera, so later switches can return to
		// this spot.
		localCameraPosition = Camera.main.transform.localPosition;
		// Must come before CanColor, carColor and carRimColor, which all read activeObject.
		SetActiveObject(objects[activeObjectIdx]);
	    if (CanColor(activeObject.transform.name))
	    {
	        colorsPane.SetActive(true);
}
	    else
	    {
	        colorsPane.SetActive(false);
	    }

	    // With no saved choice the default body index is 2 and, below, the rim index is 1.
	    if (!PlayerPrefs.HasKey("car"))
	    {
	        PlayerPrefs.SetInt("car",2);
	    }
	    if (!PlayerPrefs.HasKey("rim"))
	    {
	        PlayerPrefs.SetInt("rim", 1);
	    }
        // carColor also writes the index back to PlayerPrefs, so reapplying the saved value leaves
        // the stored key unchanged.
        carColor(PlayerPrefs.GetInt("car"));
	    carRimColor(PlayerPrefs.GetInt("rim"));

	    colorRimsCanvasGroup = colorWheels.GetComponent<CanvasGroup>();
        colorChassisCanvasGroup = colorChassis.GetComponent<CanvasGroup>();
    }




    /// <summary>
    /// Opens or closes the body color panel; if the rim panel is showing it is faded out first, so
    /// the two panels are not both left open by this button.
    /// </summary>
    public void toggleColorChassis()
    {
        if (colorRimsCanvasGroup.alpha > 0)
        {
            colorWheelsText.GetComponent<Outline>().effectColor = Color.white;
            Fade.Out(colorWheels, 1);
        }

        // Any alpha above zero counts as showing, so pressing during a fade-in closes the panel
        // again.
        if (colorChassisCanvasGroup.alpha > 0)
        {
            colorChassisText.GetComponent<Outline>().effectColor = Color.white;
            Fade.Out(colorChassis, 1);
            
        }
        else
        {
            // A green outline marks the label of the open panel and white marks a closed one.
            colorChassisText.GetComponent<Outline>().effectColor = Color.green;
            Fade.In(colorChassis, 1);
            
        }
    }

    /// <summary>
    /// Mirror of toggleColorChassis with the roles of the body and rim panels swapped.
    /// </summary>
    public void toggleColorWheels()
    {
        if (colorChassisCanvasGroup.alpha > 0)
        {
            colorChassisText.GetComponent<Outline>().effectColor = Color.white;
            Fade.Out(colorChassis, 1);
        }

        if (colorRimsCanvasGroup.alpha > 0)
        {
            colorWheelsText.GetComponent<Outline>().effectColor = Color.white;
            Fade.Out(colorWheels, 1);
        }
        else
        {
            colorWheelsText.GetComponent<Outline>().effectColor = Color.green;
            Fade.In(colorWheels, 1);
        }
    }

    /// <summary>
    /// Flips the static CloseDoorC.open flag; nothing in this class reads it.
    /// </summary>
    public void toggleDoors()
    {
        CloseDoorC.open = !CloseDoorC.open;
    }

    /// <summary>
    /// Raises or lowers both front wheels of the current vehicle by changing the suspension
    /// distance of its WheelColliders.
    /// </summary>
    public void toggleUpFrontWheels()
    {
        WheelCollider[] allWc = activeObject.transform.GetComponentsInChildren<WheelCollider>();
        WheelCollider frontLeft = null;
        WheelCollider frontRight = null;

        // Colliders are matched by "FL" or "FR" in their transform names; if several match, the
        // last one in child order is used.
        for (int i = 0; i < allWc.Length; i++)
        {
            if (allWc[i].transform.name.Contains("FL"))
            {
                frontLeft = allWc[i];
            }
            if (allWc[i].transform.name.Contains("FR"))
            {
                frontRight = allWc[i];
            }

        }

        // The left wheel decides the direction: at 0.2 both rise by 0.8 to 1.0, and the next press
        // takes them from 1.0 back down to 0.2. If either wheel is missing, nothing changes.
        if (frontLeft != null && frontRight != null && frontLeft.suspensionDistance <= 0.2f)
        {
            frontLeft.suspensionDistance += 0.8f;
            frontRight.suspensionDistance += 0.8f;
        }
        else if (frontLeft != null && frontRight != null)
        {
            frontLeft.suspensionDistance -= 0.8f;
            frontRight.suspensionDistance -= 0.8f;
        }

    }

    /// <summary>
    /// Same as toggleUpFrontWheels for the rear pair, matched by "RR" and "RL", with the rear left
    /// wheel deciding the direction.
    /// </summary>
    public void toggleUpBackWheels()
    {
        WheelCollider[] allWc = activeObject.transform.GetComponentsInChildren<WheelCollider>();
        WheelCollider rearRight = null;
        WheelCollider rearLeft = null;

       
        
        for (int i = 0; i < allWc.Length; i++)
        {
            if (allWc[i].transform.name.Contains("RR"))
            {
                rearRight = allWc[i];
            }
            if (allWc[i].transform.name.Contains("RL"))
            {
                rearLeft = allWc[i];
            }


        }

        if (rearLeft != null && rearRight != null && rearLeft.suspensionDistance <= 0.2f)
        {
            rearRight.suspensionDistance += 0.8f;
            rearLeft.suspensionDistance += 0.8f;
        }
        else if (rearLeft != null && rearRight != null)
        {
            rearLeft.suspensionDistance -= 0.8f;
            rearRight.suspensionDistance -= 0.8f;
        }
    }

    /// <summary>
    /// Each run opens the spot by 2 degrees until it reaches 75 and adds 0.2 intensity until it
    /// reaches 1. Everything before the yield runs at once inside StartCoroutine.
    /// </summary>
    IEnumerator doLight()
    {
        if (lightSpot.spotAngle < 75)
        {
            lightSpot.spotAngle += 2;
        }

        if (lightSpot.intensity < 1)
        {
            lightSpot.intensity += 0.2f;
        }
        yield return new WaitForSeconds(0.2f);
    }


    /// <summary>
    /// Runs each frame to keep the chosen vehicle visible, widen the spot light and blend the body
    /// material toward the chosen color.
    /// </summary>
    void Update()
    {

        // Switches the selected vehicle back on if anything turned it off.
        if (!objects[activeObjectIdx].activeSelf)
        {
            objects[activeObjectIdx].SetActive(true);
        }

        // A new run starts every frame, so after a reset to 11 degrees the cone reaches 75 after
        // 32 frames (11 + 2 × 32).
        StartCoroutine(doLight());

        // Trucks have no entry in GetMaterialForCar, so their three body materials are blended by
        // fixed index.
        if (isColorChanged && activeObject.transform.name.Contains("Truck"))
        {
            // PingPong rises from 0 to 100 and back over time, so at Time.time = 5 the factor is
            // 0.05, and each frame moves the color 5% of the way from its current value to the
            // target.
            float lerp = Mathf.PingPong(Time.time, 100) / 100;
            this.car_materials[4].SetColor("_Color",
                Color.Lerp(this.car_materials[4].color, this.colorChanged, lerp));
            this.car_materials[5].SetColor("_Color",
                Color.Lerp(this.car_materials[5].color, this.colorChanged, lerp));
            this.car_materials[6].SetColor("_Color",
                Color.Lerp(this.car_materials[6].color, this.colorChanged, lerp));
        }
        else if (isColorChanged && CanColor(activeObject.transform.name) && GetMaterialForCar(activeObject.transform.name) != null)
        {

            // normal car
            float lerp = Mathf.PingPong(Time.time, 100)/100;
            // Lerping from the material's current color toward the target each frame makes it
            // approach the target gradually rather than jump to it.
            GetMaterialForCar(activeObject.transform.name)
                .SetColor("_Color",
                    Color.Lerp(GetMaterialForCar(activeObject.transform.name).color, this.colorChanged, lerp));
        }
        else if (CanColor(activeObject.transform.name) && GetMaterialForCar(activeObject.transform.name) != null && colorChanged == GetMaterialForCar(activeObject.transform.name).color)
        {
            print("DISABLE COLORING");
            isColorChanged = false;
        }
    }

    /// <summary>
    /// Saves the rim choice and colors the rim material that belongs to the active vehicle. Indices
    /// 0 to 4 use built-in Unity colors and 5 to 8 use HTML color strings; any other index is only
    /// saved. The color is set at once, with no blending in Update.
    /// </summary>
    public  void carRimColor(int index)
    {
        print("index is " + index + " and object active name is " + activeObject.transform.name);
        PlayerPrefs.SetInt("rim", index);
        // Truck rims are entries 4 and 5 of car_rims_materials, and both get the same color.
        if (activeObject.transform.name.Contains("Truck"))
        {
            if (index == 0)
            {
                this.car_rims_materials[5].color = Color.blue; 
                this.car_rims_materials[4].color = Color.blue;
            }
            if (index == 1)
            {
                this.car_rims_materials[5].color = Color.green;
                this.car_rims_materials[4].color = Color.green;
            }
            if (index == 2)
            {
                this.car_rims_materials[5].color = Color.yellow;
                this.car_rims_materials[4].color = Color.yellow;
            }
            if (index == 3)
            {
                this.car_rims_materials[5].color = Color.red;
                this.car_rims_materials[4].color = Color.red;
            }
            if (index == 4)
            {
                this.car_rims_materials[5].color = Color.black;
                this.car_rims_materials[4].color = Color.black;
            }
            if (index == 5)
            {
                // TryParseHtmlString writes its result into newCol, which is then assigned to both
                // rim materials.
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#B98600FF", out newCol);
                this.car_rims_materials[5].color = newCol;
                this.car_rims_materials[4].color = newCol;
            }
            if (index == 6)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#FFAE00FF", out newCol);
                this.car_rims_materials[5].color = newCol;
                this.car_rims_materials[4].color = newCol;
            }
            if (index == 7)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#00FFF4FF", out newCol);
                this.car_rims_materials[5].color = newCol;
                this.car_rims_materials[4].color = newCol;
            }
            if (index == 8)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#F400D9FF", out newCol);
                this.car_rims_materials[5].color = newCol;
                this.car_rims_materials[4].color = newCol;
            }

        }
        else if(activeObject.transform.name.Contains("atv"))
        {
            // Atv rims are entries 6 and 7 of car_rims_materials.
            if (index == 0)
            {
                this.car_rims_materials[6].color = Color.blue; 
                this.car_rims_materials[7].color = Color.blue;
            }
            if (index == 1)
            {
                this.car_rims_materials[6].color = Color.green;
                this.car_rims_materials[7].color = Color.green;
            }
            if (index == 2)
            {
                this.car_rims_materials[6].color = Color.yellow;
                this.car_rims_materials[7].color = Color.yellow;
            }
            if (index == 3)
            {
                this.car_rims_materials[6].color = Color.red;
                this.car_rims_materials[7].color = Color.red;
            }
            if (index == 4)
            {
                this.car_rims_materials[6].color = Color.black;
                this.car_rims_materials[7].color = Color.black;
            }
            if (index == 5)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#B98600FF", out newCol);
                this.car_rims_materials[6].color = newCol;
                this.car_rims_materials[7].color = newCol;
            }
            if (index == 6)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#FFAE00FF", out newCol);
                this.car_rims_materials[6].color = newCol;
                this.car_rims_materials[7].color = newCol;
            }
            if (index == 7)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#00FFF4FF", out newCol);
                this.car_rims_materials[6].color = newCol;
                this.car_rims_materials[7].color = newCol;
            }
            if (index == 8)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#F400D9FF", out newCol);
                this.car_rims_materials[6].color = newCol;
                this.car_rims_materials[7].color = newCol;
            }
        }
        else if (GetMaterialForCarRim(activeObject.transform.name) != null)
        {
            
            // Other vehicles use one rim material found by name, and the lookup runs again for
            // each assignment. Names with no match skip coloring.
            if (index == 0)
            {
                GetMaterialForCarRim(activeObject.transform.name).color = Color.blue;
                
            }
            if (index == 1)
            {
                GetMaterialForCarRim(activeObject.transform.name).color = Color.green;
            }
            if (index == 2)
            {
                GetMaterialForCarRim(activeObject.transform.name).color = Color.yellow;
            }
            if (index == 3)
            {
                GetMaterialForCarRim(activeObject.transform.name).color = Color.red;
            }
            if (index == 4)
            {
                GetMaterialForCarRim(activeObject.transform.name).color = Color.black;
            }
            if (index == 5)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#B98600FF", out newCol);
                GetMaterialForCarRim(activeObject.transform.name).color = newCol;
            }
            if (index == 6)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#FFAE00FF", out newCol);
                GetMaterialForCarRim(activeObject.transform.name).color = newCol;
            }
            if (index == 7)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#00FFF4FF", out newCol);
                GetMaterialForCarRim(activeObject.transform.name).color = newCol;
            }
            if (index == 8)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#F400D9FF", out newCol);
                GetMaterialForCarRim(activeObject.transform.name).color = newCol;
            }
        }
    }
    
    /// <summary>
    /// Saves the body color choice and sets the target color for Update to blend toward. Indices 0
    /// to 8 set colorChanged and raise isColorChanged; any other index is saved but leaves both
    /// unchanged.
    /// </summary>
    public void carColor(int index)
    {
        PlayerPrefs.SetInt("car",index);
        print("index is " + index + " and object active name is " + activeObject.transform.name);
        // The truck, atv and other branches assign the same color for each index; they differ only
        // in the log line.
        if (activeObject.transform.name.Contains("Truck"))
        {
            print("AM INTRAT la truck");
            if (index == 0)
            {
                colorChanged = Color.blue;
                isColorChanged = true;
            }
            if (index == 1)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#744F00FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 2)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#5C6200FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 3)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#FFAE00FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 4)
            {
                colorChanged = Color.black;
                isColorChanged = true;
            }
            if (index == 5)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#00635FFF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 6)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#4B0043FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 7)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#006D0EFF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 8)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#630000FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
        }
        else if (activeObject.transform.name.Contains("atv"))
        {
            print("AM INTRAT la atv");
            if (index == 0)
            {
                colorChanged = Color.blue;
                isColorChanged = true;
            }
            if (index == 1)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#744F00FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 2)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#5C6200FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 3)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#FFAE00FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 4)
            {
                colorChanged = Color.black;
                isColorChanged = true;
            }
            if (index == 5)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#00635FFF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 6)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#4B0043FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 7)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#006D0EFF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 8)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#630000FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
        }
        else
        {
            if (index == 0)
            {
                colorChanged = Color.blue;
                isColorChanged = true;
            }
            if (index == 1)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#744F00FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 2)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#5C6200FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 3)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#FFAE00FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 4)
            {
                colorChanged = Color.black;
                isColorChanged = true;
            }
            if (index == 5)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#00635FFF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 6)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#4B0043FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 7)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#006D0EFF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
            if (index == 8)
            {
                Color newCol = new Color();
                ColorUtility.TryParseHtmlString("#630000FF", out newCol);
                colorChanged = newCol;
                isColorChanged = true;
            }
        }
        
    }


    /// <summary>
    /// Finds the body material by name fragment, checked in order, so the first match wins: a name
    /// containing both "Lambo" and "Muscle" gets entry 0. Returns null when nothing matches, and
    /// Update checks for that.
    /// </summary>
    public Material GetMaterialForCar(string carName)
    {
        if (carName.Contains("Lambo"))
        {
            return car_materials[0];
        }
        else if (carName.Contains("SportL"))
        {
            return car_materials[1];
        }
        else if (carName.Contains("Muscle"))
        {
            return car_materials[2];
        }

        else if (carName.Contains("ICC"))
        {
            return car_materials[5];
        }

        else if (carName.Contains("Motor1"))
        {
            return car_materials[6];
        }
        else if (carName.Contains("Motor2"))
        {
            return car_materials[7];
        }
        else if (carName.Contains("Model_1"))
        {
            return car_materials[3];
        }

        // "_VAN" is checked last and shares entry 7 with "Motor2".
        if (carName.Contains("_VAN"))
        {
            return car_materials[7];
        }
        return null;

    }


    /// <summary>
    /// Returns true only when the selected index is 0, 1 or 2.
    /// </summary>
    public bool isWithShaderColorCode(int ind)
    {
        if(activeObjectIdx < 0)
            return false;
        else if(activeObjectIdx >2)
            return false;


        return true;
    }

    /// <summary>
    /// Finds the rim material by name fragment in the same first-match order. "Model_1" and "_VAN"
    /// both map to entry 3, and null means no rim material for that name.
    /// </summary>
    public Material GetMaterialForCarRim(string carName)
    {
        if (carName.Contains("Lambo"))
        {
            return car_rims_materials[0];

        }
        else if (carName.Contains("SportL"))
        {
            return car_rims_materials[1];
        }
        else if (carName.Contains("Muscle"))
        {
            return car_rims_materials[2];
        }
        else if (carName.Contains("Muscle"))
        {
            return car_rims_materials[5];
        }
        else if (carName.Contains("Motor1"))
        {
            return car_rims_materials[6];
        }
        else if (carName.Contains("Motor2"))
        {
            return car_rims_materials[7];
        }
        else if (carName.Contains("Model_1"))
        {
            return car_rims_materials[3];
        }

        if (carName.Contains("_VAN"))
        {
            return car_rims_materials[3];
        }

        return null;

    }

    /// <summary>
    /// Hides the current vehicle, selects and shows the next one, places the camera, then updates
    /// the color and control panels and resets the spot light.
    /// </summary>
    public void Next () {

		objects[activeObjectIdx].SetActive(false);
		activeObjectIdx++;
		
		// Wraps to the start; with 5 objects, index 4 steps to 5 and becomes 0.
		if(activeObjectIdx >= objects.Length)
			activeObjectIdx = 0;

		objects[activeObjectIdx].SetActive(true);

		activeObject = objects[activeObjectIdx];


		// Trucks and vans get fixed camera coordinates and hide hideUIGameObject; every other
		// vehicle returns the camera to the position saved in Start.
		if(activeObject.transform.name.Contains("Truck") || activeObject.transform.name.Contains("VAN"))
		{
			if (!activeObject.transform.name.Contains("Truck")&& !activeObject.transform.name.Contains("VAN"))
			{
			Camera.main.transform.localPosition = localCameraPosition;
			}
			else if (activeObject.transform.name.Contains("Truck"))
			{
				// Values passed to KGFUtility for a truck; a van gets its own set below.
				KGFUtility.SetLPX(  Camera.main.transform , -7f);
				KGFUtility.SetLPY(Camera.main.transform  , 4f);
				KGFUtility.SetLPZ(  Camera.main.transform, 6f);
			}
			else if (activeObject.transform.name.Contains("VAN"))
			{
				KGFUtility.SetLPX(  Camera.main.transform , -3.9f);
				KGFUtility.SetLPY(Camera.main.transform  , 3f);
				KGFUtility.SetLPZ(  Camera.main.transform, 2.4f);
			}


			hideUIGameObject.SetActive(false);

		}
        else
        {
            hideUIGameObject.SetActive(true);
            Camera.main.transform.localPosition = localCameraPosition;
        }



        // Colorable vehicles have the saved body color reapplied and the color, door and wheel
        // controls shown. Rim colors are not reapplied here.
        if (CanColor(activeObject.transform.name))
        {
            carColor(PlayerPrefs.GetInt("car"));
            colorsPane.SetActive(true);
            // A truck shows door control children 1 and 2 and hides child 0; other vehicles turn
            // on child 0 and leave children 1 and 2 as they were.
            if (activeObject.transform.name.Contains("Truck"))
            {
                doorsControlImage.transform.GetChild(0).gameObject.SetActive(false);
                doorsControlImage.transform.GetChild(1).gameObject.SetActive(true);
                doorsControlImage.transform.GetChild(2).gameObject.SetActive(true);
                doorsControlImage.SetActive(true);
            }
            else
            {
                doorsControlImage.SetActive(true);
                doorsControlImage.transform.GetChild(0).gameObject.SetActive(true);
            }
            upWeeelsImage.gameObject.SetActive(true);
        }
        else
        {
            colorsPane.SetActive(false);
            doorsControlImage.gameObject.SetActive(false);
            upWeeelsImage.SetActive(false);
        }
		// Narrows the spot and sets full intensity; doLight then widens the cone again over the
		// next frames.
		lightSpot.spotAngle = 11;
		lightSpot.intensity = 1;





    }

    /// <summary>
    /// True when the name contains any listed fragment. Matching is case sensitive, and "Sport"
    /// also matches names without a material in GetMaterialForCar, which Update handles through its
    /// null check.
    /// </summary>
    public bool CanColor(string carName)
    {
         
        if (carName.Contains("Muscle") || carName.Contains("Maz") || carName.Contains("Lambo") || carName.Contains("PBR") || carName.Contains("Sport") || carName.Contains("Truck") || carName.Contains("Model_1") || carName.Contains("VAN"))
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Mirror of Next that steps backward through the array.
	/// </summary>
	public void Previous () {

		objects[activeObjectIdx].SetActive(false);
		activeObjectIdx--;
		
		// Wraps to the end; from index 0 the index becomes -1 and then objects.Length - 1.
		if(activeObjectIdx < 0)
			activeObjectIdx = objects.Length - 1;

		objects[activeObjectIdx].SetActive(true);

		activeObject = objects[activeObjectIdx];


        // Same camera and UI placement as in Next.
        if (activeObject.transform.name.Contains("Truck")||activeObject.transform.name.Contains("VAN"))
		{



			if (!activeObject.transform.name.Contains("Truck")&& !activeObject.transform.name.Contains("VAN"))
			{
			Camera.main.transform.localPosition = localCameraPosition;
			}
			else if (activeObject.transform.name.Contains("Truck"))
			{
				KGFUtility.SetLPX(  Camera.main.transform , -7f);
				KGFUtility.SetLPY(Camera.main.transform  , 4f);
				KGFUtility.SetLPZ(  Camera.main.transform, 6f);
			}
			else if (activeObject.transform.name.Contains("VAN"))
			{
				KGFUtility.SetLPX(  Camera.main.transform , -3.9f);
				KGFUtility.SetLPY(Camera.main.transform  , 3f);
				KGFUtility.SetLPZ(  Camera.main.transform, 2.4f);
			}

			hideUIGameObject.SetActive(false);

		}
        else
        {
            hideUIGameObject.SetActive(true);
            Camera.main.transform.localPosition = localCameraPosition;
        }

        if (CanColor(activeObject.transform.name))
        {
            carColor(PlayerPrefs.GetInt("car"));
            colorsPane.SetActive(true);
            if (activeObject.transform.name.Contains("Truck"))
            {
                doorsControlImage.transform.GetChild(0).gameObject.SetActive(false);
                doorsControlImage.transform.GetChild(1).gameObject.SetActive(true);
                doorsControlImage.transform.GetChild(2).gameObject.SetActive(true);
                doorsControlImage.SetActive(true);
            }
            else
            {
                doorsControlImage.SetActive(true);
                doorsControlImage.transform.GetChild(0).gameObject.SetActive(true);
            }
            upWeeelsImage.gameObject.SetActive(true);
        }
        else
        {
            colorsPane.SetActive(false);
            doorsControlImage.gameObject.SetActive(false);
            upWeeelsImage.gameObject.SetActive(false);
        }
		lightSpot.spotAngle = 11;
		lightSpot.intensity = 1;
		
		

	}

	/// <summary>
	/// Shows the level panel when its CanvasGroup alpha is exactly 0 and fades it out otherwise, so
	/// a panel that is partly faded in gets faded out.
	/// </summary>
	public void StartGG()
	{
		if (levels.GetComponent<CanvasGroup>().alpha == 0)
		{
			Fade.In(levels,1);
		}
		else
		{
			Fade.Out(levels,1);
		}

	}

	/// <summary>
	/// Each Level method stores a level index one higher than its number (Level1 stores 2) and the
	/// selected vehicle index in static fields, then loads build index 1 asynchronously.
	/// </summary>
	public void Level1()
	{
		AndroidAdMobBannerInterstitial.levelIndex = 2;
		RCC_Demo.selectedCarIndex = activeObjectIdx;
		SceneManager.LoadSceneAsync(1);
	}


	public void Level2()
	{
		AndroidAdMobBannerInterstitial.levelIndex = 3;
		RCC_Demo.selectedCarIndex = activeObjectIdx;
		SceneManager.LoadSceneAsync(1);
	}

	public void Level3()
	{
		
		AndroidAdMobBannerInterstitial.levelIndex = 4;
		RCC_Demo.selectedCarIndex = activeObjectIdx;
		SceneManager.LoadSceneAsync(1);
		
	}

	public void Level4()
	{
		AndroidAdMobBannerInterstitial.levelIndex = 5;
		RCC_Demo.selectedCarIndex = activeObjectIdx;
		Application.LoadLevelAsync(1);
	}

	/// <summary>
	/// Shows the given vehicle and makes it the one that all the color, wheel and camera code works
	/// on.
	/// </summary>
	void SetActiveObject (GameObject go) {
		
		go.SetActive(true);
		activeObject = go;
		size = cameraDistance;

	}

}
