/*
 * Checks Manager's showroom behaviour on the scene the example builds, advancing time only through
 * Engine.Frame. xUnit makes a new instance for each test, so each one gets its own empty
 * saved-values file from the constructor, which Dispose deletes. Colours are compared against
 * "#RRGGBBAA" strings through ColorUtility, and vehicles, materials and wheels are reached by the
 * indexes BuildScene gives them.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Each test drives Manager on the example's scene through the engine stand-in's frames, with
// saved values of its own.
public class ShowroomTests : IDisposable
{
	public ShowroomTests()
	{
		// The temporary file starts empty, so GetInt returns 0 and HasKey returns false until a
		// test writes a value.
		PlayerPrefs.path = Path.GetTempFileName();
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	// Builds the scene and runs its first frame, which starts Manager.
	static Manager Open()
	{
		Manager manager = Program.BuildScene();
		Engine.Frame();
		return manager;
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame();
		}
	}

	static Color Html(string html)
	{
		// The parse result is ignored, so a malformed string yields a default Color and the
		// comparison fails.
		ColorUtility.TryParseHtmlString(html, out Color color);
		return color;
	}

	static Color Outline(Text text)
	{
		return text.GetComponent<Outline>().effectColor;
	}

	[Fact]
	public void Opening_shows_the_first_vehicle_with_body_index_2_and_green_rims()
	{
		Manager m = Open();
		Assert.True(m.objects[0].activeSelf);
		Assert.True(m.colorsPane.activeSelf);
		Assert.True(m.isColorChanged);
		Assert.Equal(Html("#5C6200FF"), m.colorChanged);
		Assert.Equal(Color.green, m.car_rims_materials[0].color);
	}

	[Fact]
	public void Opening_restores_the_saved_choice()
	{
		// These values are written before Open, so Manager reads them during its first frame.
		PlayerPrefs.SetInt("car", 3);
		PlayerPrefs.SetInt("rim", 5);
		Manager m = Open();
		Assert.Equal(Html("#FFAE00FF"), m.colorChanged);
		Assert.Equal(Html("#B98600FF"), m.car_rims_materials[0].color);
	}

	[Fact]
	public void Browsing_wraps_both_ways()
	{
		Manager m = Open();
		// Going back from vehicle 0 wraps to the last of the five, index 4, and going forward from
		// there wraps back to 0.
		m.Previous();
		Assert.True(m.objects[4].activeSelf);
		Assert.False(m.objects[0].activeSelf);
		m.Next();
		Assert.True(m.objects[0].activeSelf);
		Assert.False(m.objects[4].activeSelf);
	}

	[Fact]
	public void Browsing_sets_the_camera_and_controls_for_each_kind_of_vehicle()
	{
		Manager m = Open();
		Transform camera = Camera.main.transform;
		Vector3 start = camera.localPosition;
		Transform doors = m.doorsControlImage.transform;
		// Two steps forward reach index 2, the Truck. Two more reach index 4, the atv, and one
		// back reaches index 3.
		m.Next();
		m.Next();
		Assert.Equal(new Vector3(-7, 4, 6), camera.localPosition);
		Assert.False(m.hideUIGameObject.activeSelf);
		Assert.False(doors.GetChild(0).gameObject.activeSelf);
		Assert.True(doors.GetChild(1).gameObject.activeSelf && doors.GetChild(2).gameObject.activeSelf);
		m.Next();
		m.Next();
		Assert.Equal(start, camera.localPosition);
		Assert.True(m.hideUIGameObject.activeSelf);
		Assert.False(m.colorsPane.activeSelf || m.doorsControlImage.activeSelf || m.upWeeelsImage.activeSelf);
		m.Previous();
		Assert.Equal(new Vector3(-3.9f, 3, 2.4f), camera.localPosition);
		Assert.False(m.hideUIGameObject.activeSelf);
		Assert.True(m.colorsPane.activeSelf && m.doorsControlImage.activeSelf && m.upWeeelsImage.activeSelf);
		Assert.True(doors.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void Browsing_narrows_the_spot_to_11_then_widens_it_by_2_a_frame_up_to_75()
	{
		Manager m = Open();
		m.Next();
		Assert.Equal(11, m.lightSpot.spotAngle);
		// One frame widens the spot from 11 to 13. At 2 per frame it reaches 75 after 32 frames,
		// so the 41 frames run here also show that it stops at 75.
		Frames(1);
		Assert.Equal(13, m.lightSpot.spotAngle);
		Frames(40);
		Assert.Equal(75, m.lightSpot.spotAngle);
	}

	[Fact]
	public void Painting_the_body_saves_the_choice_and_blends_toward_it()
	{
		Manager m = Open();
		m.Next();
		m.carColor(0);
		Assert.Equal(0, PlayerPrefs.GetInt("car"));
		// The blue channel is checked partway through the blend and again after about eleven
		// seconds in all, by which time it has settled.
		Frames(30);
		Assert.InRange(m.car_materials[2].color.b, 0.01f, 0.9f);
		Frames(300);
		Assert.InRange(m.car_materials[2].color.b, 0.99f, 1);
		m.carColor(9);
		Assert.Equal(9, PlayerPrefs.GetInt("car"));
		Assert.Equal(Color.blue, m.colorChanged);
		// A colourable vehicle with no body or rim material of its own is left as it is.
		m.objects[2].name = "Maz";
		m.Next();
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		// Engine.Call logs exceptions thrown by scripts to standard error, so the log is captured
		// here. It is restored before asserting, so a failure cannot leave it redirected.
		Console.SetError(log);
		m.carColor(0);
		m.carRimColor(0);
		Frames(1);
		Console.SetError(error);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void Painting_a_truck_blends_its_materials_4_to_6()
	{
		Manager m = Open();
		m.Next();
		// Two steps forward select the Truck, whose body uses slots 4 to 6.
		m.Next();
		m.carColor(0);
		Frames(60);
		for (int i = 4; i <= 6; i++)
		{
			Assert.InRange(m.car_materials[i].color.b, 0.01f, 1);
		}
	}

	[Fact]
	public void Painting_the_rims_saves_the_choice_and_writes_it_at_once()
	{
		Manager m = Open();
		m.Next();
		// The rims change with no frames run: vehicle 1 uses rim slot 2, the Truck slots 4 and 5,
		// and the atv slots 6 and 7.
		m.carRimColor(3);
		Assert.Equal(Color.red, m.car_rims_materials[2].color);
		m.Next();
		m.carRimColor(6);
		Assert.Equal(Html("#FFAE00FF"), m.car_rims_materials[4].color);
		Assert.Equal(Html("#FFAE00FF"), m.car_rims_materials[5].color);
		m.Next();
		m.Next();
		m.carRimColor(0);
		Assert.Equal(Color.blue, m.car_rims_materials[6].color);
		Assert.Equal(Color.blue, m.car_rims_materials[7].color);
		Assert.Equal(0, PlayerPrefs.GetInt("rim"));
	}

	[Fact]
	public void Palettes_fade_one_at_a_time_and_the_open_one_is_outlined_green()
	{
		Manager m = Open();
		CanvasGroup body = m.colorChassis.GetComponent<CanvasGroup>();
		CanvasGroup rims = m.colorWheels.GetComponent<CanvasGroup>();
		m.toggleColorChassis();
		// At the default frame time, 15 frames is half a second and 31 frames is just over one
		// second.
		Frames(15);
		Assert.InRange(body.alpha, 0.3f, 0.7f);
		Assert.Equal(Color.green, Outline(m.colorChassisText));
		m.toggleColorWheels();
		Frames(31);
		Assert.Equal(0, body.alpha);
		Assert.Equal(1, rims.alpha);
		Assert.Equal(Color.white, Outline(m.colorChassisText));
		Assert.Equal(Color.green, Outline(m.colorWheelsText));
		m.toggleColorWheels();
		Frames(31);
		Assert.Equal(0, rims.alpha);
		Assert.Equal(Color.white, Outline(m.colorWheelsText));
	}

	[Fact]
	public void Doors_swing_open_and_shut_again()
	{
		Manager m = Open();
		CloseDoorC door = m.objects[0].transform.GetComponentsInChildren<CloseDoorC>()[0];
		m.toggleDoors();
		// At the default 90 degrees a second, 10 frames turn the door about 30 degrees. 60 more
		// frames are enough to reach openAngle, 70.
		Frames(10);
		Assert.InRange(door.transform.localEulerAngles.y, 1, door.openAngle - 1);
		Frames(60);
		Assert.Equal(door.openAngle, door.transform.localEulerAngles.y);
		m.toggleDoors();
		Frames(60);
		Assert.Equal(0, door.transform.localEulerAngles.y);
	}

	[Fact]
	public void Wheels_rise_by_0_8_and_fall_back_and_the_rear_pair_follows_RL()
	{
		Manager m = Open();
		WheelCollider[] wheels = m.objects[0].transform.GetComponentsInChildren<WheelCollider>();
		m.toggleUpFrontWheels();
		// 0.1 plus 0.8 is compared to five decimal places because suspensionDistance is a float.
		Assert.Equal(0.9, wheels[0].suspensionDistance, 5);
		Assert.Equal(0.9, wheels[1].suspensionDistance, 5);
		Assert.Equal(0.1, wheels[2].suspensionDistance, 5);
		m.toggleUpFrontWheels();
		Assert.Equal(0.1, wheels[0].suspensionDistance, 5);
		Assert.Equal(0.1, wheels[1].suspensionDistance, 5);
		m.toggleUpBackWheels();
		// RL is reset by hand before the second toggle. RR then ends at 1.7, which is 0.8 above
		// RL's 0.9.
		wheels[2].suspensionDistance = 0.1f;
		m.toggleUpBackWheels();
		Assert.Equal(0.9, wheels[2].suspensionDistance, 5);
		Assert.Equal(1.7, wheels[3].suspensionDistance, 5);
	}

	[Fact]
	public void Level_list_fades_in_and_fades_out_on_the_next_call_even_mid_fade()
	{
		Manager m = Open();
		CanvasGroup levels = m.levels.GetComponent<CanvasGroup>();
		m.StartGG();
		Frames(31);
		Assert.Equal(1, levels.alpha);
		m.StartGG();
		Frames(31);
		Assert.Equal(0, levels.alpha);
		m.StartGG();
		Frames(5);
		// The fourth call comes only 5 frames into the third call's fade-in. Fade replaces the
		// running fade on the same object, so alpha still ends at 0.
		m.StartGG();
		Frames(31);
		Assert.Equal(0, levels.alpha);
	}

	[Theory]
	[InlineData("Level1", 2)]
	[InlineData("Level4", 5)]
	public void Starting_a_level_hands_on_level_and_vehicle_and_asks_for_scene_1(string level, int levelIndex)
	{
		Manager m = Open();
		m.Next();
		// The level button is called by name, as Press does, while vehicle 1 is selected. The data
		// expects levelIndex to be the level's number plus one.
		typeof(Manager).GetMethod(level).Invoke(m, null);
		Assert.Equal(levelIndex, AndroidAdMobBannerInterstitial.levelIndex);
		Assert.Equal(1, RCC_Demo.selectedCarIndex);
		Assert.Equal(1, SceneManager.requested);
	}
}
