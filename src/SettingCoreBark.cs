/*
 * Settings panel logic. Start restores the music and sound toggles from PlayerPrefs, defaulting
 * both to 1, and sets the graphics slider and camera far plane from the current quality level. The
 * UI callbacks save and apply each change. The graphics slider values 1, 2 and 3 map to quality
 * levels 0, 2 and 5, with far planes of 50, 100 and 150. In scene 1 the Sky is also scaled with
 * the far plane.
 */
using UnityEngine;
using UnityEngine.UI;
public class SettingCoreBark : MonoBehaviour {

	public GameObject Sky;
	public GroundGeneration groundController;
	
	public AudioSource[] soundAS;
	public AudioSource[] musicAS;

	public Slider musicSlider;
	public Slider soundSlider;
	public Slider graphicsSlider;
	public Slider sensSlider;

	public ToggleGroup languageTG;

	public GameObject BlockScreenPanel;

	int musicState;
	int soundState;
	int graphicsState;
    public Camera mainCamera;
	void Awake()
	{
        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }
    }
	// Use this for initialization
	void Start ()
	{

		// Each branch calls the handler, which writes the key back, so a missing key is stored as
		// 1 after the first run.
		if (PlayerPrefs.HasKey("MusicState"))
		{
			musicState = PlayerPrefs.GetInt("MusicState");
			musicSlider.value = musicState;
			onMusicStateChanged();
		}
		else
		{
			musicSlider.value = 1;
			onMusicStateChanged();
		}
		if (PlayerPrefs.HasKey("SoundState"))
		{
			soundState = PlayerPrefs.GetInt("SoundState");
			soundSlider.value = soundState;
			onSoundStateChanged();
		}
		else
		{
			soundSlider.value = 1;
			onSoundStateChanged();
		}

		// Quality levels other than 0, 2 and 5 leave the slider and the camera unchanged.
		switch (QualitySettings.GetQualityLevel())
		{
		case 0:
			graphicsSlider.value = 1;
            mainCamera.farClipPlane = 50;
			if(Application.loadedLevel ==1)
				Sky.transform.localScale = Vector3.one * 15/10;
			break;
		case 2:
			graphicsSlider.value = 2;
            mainCamera.farClipPlane = 100;
				if(Application.loadedLevel ==1)
					Sky.transform.localScale = Vector3.one * 15/5;
			break;
		case 5:
			graphicsSlider.value = 3;
            mainCamera.farClipPlane = 150;
			if(Application.loadedLevel ==1)
				Sky.transform.localScale = Vector3.one * 15/3.33333333f;
			break;
		}
		if (PlayerPrefs.HasKey("LanguageState"))
		{

		}
		else
			{
		}
	}
	// если музыка 1 - громкость максимум( включить аудиоисточники)
	// 0 - выключена громкость( выключить аудиоисточники)
	public void onMusicStateChanged()
	{
		
		// The value is saved before it is applied. Slider values other than 0 and 1 are saved but
		// do nothing.
		PlayerPrefs.SetInt("MusicState", (int)musicSlider.value);

		switch((int)musicSlider.value)
		{
		    case 0:
			    for(int i = 0; i < musicAS.Length;i++)
		        {
			        musicAS[i].mute = true;
		        }
			break;
		   case 1:
            for(int i = 0; i < musicAS.Length;i++)
		        {
			        musicAS[i].mute = false;
		        }
			break;
		}
		
	}
	//сделали отдельно для манипуляций со звуком игры
	// 1- звук включен (много аудиоисточников) 
	// 0 - звук выключен(мало аудиоисточников)
	public void onSoundStateChanged()
	{

		// The same pattern as music, applied to the soundAS sources.
		PlayerPrefs.SetInt("SoundState", (int)soundSlider.value);
		
		 switch ((int)soundSlider.value)
		{
		   case 0:
			 for(int i = 0; i < soundAS.Length;i++)
		         {
			        soundAS[i].mute = true;
		         }
			break;
		   case 1:
            for(int i = 0; i < soundAS.Length;i++)
		        {
			        soundAS[i].mute = false;
		        }
			break;
		}
	}
	public void onGraphicsStateChanged()
	{
		//ставим качество графики(глубина стирания объекта и количество отрисовываемых деревьев)
		switch ((int)graphicsSlider.value)
		{
		case 1:
			QualitySettings.SetQualityLevel(0);
            mainCamera.farClipPlane = 50;
			if(Application.loadedLevel ==1 )
				Sky.transform.localScale = Vector3.one * 15/10;
			
			break;
		case 2:
			QualitySettings.SetQualityLevel(2);
			Camera.main.farClipPlane = 100;
			if(Application.loadedLevel ==1)
				Sky.transform.localScale = Vector3.one * 15/5;
			break;
		case 3:
			QualitySettings.SetQualityLevel(5);
			mainCamera.farClipPlane = 150;
			if(Application.loadedLevel ==1 )
				Sky.transform.localScale = Vector3.one * 15/3.33333333f;
			break;
		}
		
	}
	//изменяем чувствительность вида
	public void onSensChanged()
	{
		// The value is stored in the singleton for other code to read.
		MySingletonClass.Instance.senstitivity = sensSlider.value;
		
	}
}
