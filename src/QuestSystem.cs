/*
 * Runs the two NPC conversations of the quest. Entering an NPC trigger sets idNPC and calls
 * dialog, which shows one line per call from the table picked by lang and the NPC and advances
 * that NPC's counter; past the last line it restores the main UI, hands out rewards and aims the
 * pointer at the next goal. The start NPC gives an Axe and starts the tutorial, then points at the
 * keeper; the keeper points at the staff, and once StaffTake has set isStaffTaken his second
 * dialogue pays gold and crystals. Leaving any trigger closes the dialog and clears isChating.
 */
using UnityEngine;
using UnityEngine.UI;

using System;
using System.Xml.Serialization;


public class QuestSystem : MonoBehaviour
{
	/// <summary>
	/// Set while a conversation runs so that further triggers do not restart it; cleared on trigger
	/// exit or when a dialogue ends.
	/// </summary>
	public bool isChating;
	
	
	public Text dialogText;
	public GameObject mainUI;
	public GameObject dialogUI;
	public GameObject AltarUI;
	
	public PointerScript pointer;
	public GameObject labyrintKeeper;
	public GameObject labyrintStaff;
	
	/// <summary>
	/// 0 is the start NPC and 1 the keeper; set in OnTriggerEnter and read by dialog and
	/// FinishDialog.
	/// </summary>
	public int idNPC;
	private GameObject LastNPCtalkWith;
	public bool isNear;
	
	/// <summary>
	/// Filled in Start; the first index is lang, the second the dialogue: 0 start NPC, 1 keeper
	/// before the staff, 2 keeper after it.
	/// </summary>
	private string[][][] AllMessages = new string[2][][];
	
	/// <summary>
	/// 0 selects the Russian tables and 1 the English ones; set by checkLanguage.
	/// </summary>
	int lang;
	string[] dialog1RUS = new string[] {
		"Призрак: Уходи, я здесь живу!",
		"Игрок: П... П… Призрак! ",
		"Призрак : Ты чего раскричался?! Сейчас все Ночные услышат!",
		"Игрок : Какие Ночные ?",
		"Призрак : Как понимаю ты не из местных. Ооо.. Скоро ты  все узнаешь.",
		"Игрок : И как же мне быть?",
		"Призрак : А знаешь, я тебе помогу.",
		"Не хочется, чтобы Ночные нашли еще один беззащитный кусок мяса.",
		"Игрок : Я безумно благодарен Вам.",
		"Призрак : Держи топор - он поможет тебе выжить",
		"Призрак : Но ты же понимаешь, что это не просто так?.",
		"Игрок : Хм.. И что же я должен?",
		"Призрак : Пустяк. Найди моего сына, он - хранитель лабиринта",
		" и передай ему, что Грегор по нему скучает.",
		" Желтый указатель тебе поможет.",
		"Игрок : Договорились!"
	};
	string[] dialog2RUS = new string[]{
		"Хранитель: Стой, кто идет?!",
		"Игрок: Я от Грегора. Он просил передать, что скучает.",
		"Хранитель: А я уже думал четвертовать непрошеного гостя.",
		"Игрок: И от чего же охраняешь? ",
		"Хранитель: Я слежу за тем, чтобы нечисть, которая обитает в лабиринте не вырвалась наружу.",
		" И записываю имена тех храбрецов, что решились Вернуть посох магов.",
		"Игрок: Что это за посох и неужели он так важен?",
		"Хранитель: Думаю что Верховный шаман деревни за него хорошо заплатит. А золото всегда ценится. ",
		"Игрок: А знаешь, я попробую. У меня выбор не велик. Попытаю свою удачу.",
		"Хранитель: Не буду тебя отговаривать.",
		"  Я буду ждать тебя тут."
		
	};
	string[] dialog3RUS = new string[]{
		"Игрок: Это был тяжелый путь, но я забрал посох",
		"Хранитель: Тогда у меня есть предложение к тебе.",
		"Продай его мне, Я заплачу тебе в 2 раза больше!",
		"Игрок: Я не против, тем более я заметил, что Местные не слишком рады чужакам.",
		"Хранитель: Вот тебе 100 золотых и пару кристаллов в придачу."
	};
	
	string[] dialog1ENG = new string[] {
		"The Ghost: Get out of here! I live here.",
		"The Player: G..G..Ghost!",
		"The Ghost: Stop it! The Nightbreeds  will hearing you now!",
		"The Player: Nightbreeds ?",
		"The Ghost: As far as I understand you're not a local. Oh, you'll know soon.",
		"The Player: Oh My Gosh, I am ruined. What shall I do?",
		"The Ghost: You know what? Calm down. I will help you.",
		"I don't want the Nightbreeds to find another helpless piece of meat.",
		"The Player: Oh, its pleasure for me.",
		"The Ghost: Take the axe. It help you to survive.",
		"The Ghost: But you know it comes with a price, don't you?",
		"The Player: Hum .. What do I owe you?",
		"The Ghost: Just a small thing. Find my son, he is the Keeper of the labyrinth. ",
		"and tell him that Gregor is missing him, The yellow sign under will help you",
		"The Player: Deal!"
	};
	
	string[] dialog2ENG = new string[]{
		"The Keeper: Halt, who goes there?!",
		"The Player: I am from Gregor. He asked me to tell you that he is missing you.",
		"The Keeper: I was wanted kill you.",
		"The Player: What secrets are u keeping?",
		"The Keeper: I am guarding against the insidious and vicious labyrinths ghosts. ",
		"And record the names of those brave souls who dared to return the magicians' staff",
		"The Player: What is the stick of magicians? Why it is so important?",
		"The Keeper:I think that the High Shaman of the village would pay you a good price for it. And gold is always valued",
		"The Player: I will try my luck. I don't have much choice anyway.",
		"The Keeper: I'm not going to stop you. I'll be waiting for you here."
		
	};
	string[] dialog3ENG = new string[]{
		"The Player: It was a hardship, but I got the staff.",
		"The Keeper: Than i have offer for you. Sell \u200B\u200Bit to me, I will pay you twice as much!.",
		"The Player: I've noticed that the Locals are not too excited about strangers. So I dont mind.",
		"The Keeper: Here are 100 gold coins and a pair of crystals into the bargain."
	};
	
	
	void Start(){
		
		AllMessages[0] = new string[3][];
		AllMessages[1] = new string[3][];
		//first level array contains languages, second - dialog parts and the lasr storeas strings
		AllMessages[0][0] = dialog1RUS;
		AllMessages[0][1] = dialog2RUS;
		AllMessages[0][2] = dialog3RUS;
		
		AllMessages[1][0] = dialog1ENG;
		AllMessages[1][1] = dialog2ENG;
		AllMessages[1][2] = dialog3ENG;
		
		//get keeper objects
		if (labyrintStaff == null) {
			// The tagged objects are only searched for when none was assigned in the inspector.
			labyrintStaff = GameObject.FindGameObjectWithTag ("LabyrintStaff");
		}
		
		if (labyrintKeeper == null) {
			labyrintKeeper = GameObject.FindGameObjectWithTag ("LabyrintKeeper");
		}
		
		checkLanguage();
		
	}
	
	
	
	public int i = 0;
	/// <summary>
	/// Index of the next keeper line; shared by the before- and after-staff dialogues and reset to
	/// 0 for the second one.
	/// </summary>
	public int keeperDialogCounter =0;
	public int startNPCDialogCounter =0;
	
	
	string[] tempMessage ;

	/// <summary>
	/// Lets dialog reset keeperDialogCounter only once, so later calls continue the after-staff
	/// dialogue instead of restarting it.
	/// </summary>
	bool isKeeperCounterReset = false;
	public bool isStaffTaken = false;
	public bool isAxeGiven = false;
	
	//Called when the players take control of a staff
	public void StaffTake(){
		// After the staff is taken the pointer leads back to the keeper, and his next dialogue
		// switches to the sale text.
		pointer.target = labyrintKeeper;
		isStaffTaken = true;
		
	}
	//Called when the dialog with NPC object starts
	public void StartDialog(GameObject obj){
		
		if (!dialogUI.activeSelf) {
			dialogUI.SetActive(true);
		}
		mainUI.SetActive(false);
		LastNPCtalkWith = obj; //save last NPC
	
		//refresh message array depending on the NPC tag
		switch (obj.tag){
			case ("LabyrintKeeper") :
			
				// The text follows lang. Taking the staff restarts the keeper text from its first
				// line.
				if(!isStaffTaken)  {tempMessage = AllMessages[lang][1];}
				else{keeperDialogCounter=0; tempMessage = AllMessages[lang][2];}
				// The counter is not advanced here, so this only shows the current line; the bound
				// check matters because the counter may already be past the end.
				if(keeperDialogCounter<tempMessage.Length){dialogText.text = tempMessage[keeperDialogCounter];}
				break;
			case ("StartNPC") :
				tempMessage = AllMessages[lang][0];
				if(startNPCDialogCounter<tempMessage.Length){dialogText.text = tempMessage[startNPCDialogCounter];}
				break;
		}
	}
	
	//Calls to proceed
	public void LabyrntkeeperDialog(){
		if (!dialogUI.activeSelf) {
			dialogUI.SetActive(true);
		}
		// Shows the keeper line at keeperDialogCounter from whichever table StartDialog or dialog
		// last chose, without advancing.
		dialogText.text = tempMessage[keeperDialogCounter];
	}
	
	public void FinishDialog(){
		// Only the start NPC is handled; for the keeper (1) nothing happens.
		switch (idNPC) {case 1:
				break;
			case 0: // start dialog of NPC, after last, when startNPCDialogCounter = last message index
				tempMessage = AllMessages[lang][0];
				if (startNPCDialogCounter < tempMessage.Length) {
					dialogText.text = tempMessage [startNPCDialogCounter]; //Update message
					startNPCDialogCounter++; //Increment count of passed messages
			
				} else {
					
					// isAxeGiven keeps the Axe and the tutorial start to a single time even if the
					// end is reached repeatedly.
					if(!isAxeGiven) {
						isAxeGiven=true;
						GetComponent<InventoryDB> ().addItem(new ContentOfInventory{ id = 1,name="Axe",count=1});
						GetComponent<InventoryDB>().SystemsCore.GetComponent<TutorialSystem>().startTutorial();
					}
					// Quaternion.identity.x and .z are 0, so this keeps only the yaw: Euler(0, y,
					// 0).
					if(this.transform.rotation.x!=0){
						this.transform.rotation = Quaternion.Euler(Quaternion.identity.x,
						                                           this.transform.rotation.eulerAngles.y,
						                                           Quaternion.identity.z);
					}
					mainUI.SetActive (true); // Finish with dialog with Start NPC and change pointer to labyrintKeeper
					dialogUI.SetActive (false);
					pointer.isShow = true;
					//if labyrintKeeper not found - log it
					if (labyrintKeeper == null) { 
						Debug.Log ("LabyrintKeeper Not Found");
					}
					pointer.target = labyrintKeeper;
		}
			break;
		}
	}
	
	/// <summary>
	/// Any trigger exit, not only an NPC's, closes the dialog and brings back the main UI.
	/// </summary>
	void OnTriggerExit(Collider collider){
		mainUI.SetActive (true);
		dialogUI.SetActive (false);
		isChating = false;
	}

	
	//Called when meet with NPC by collided
	void OnTriggerEnter(Collider collider) {
		if (isChating == false) {
			// Only trigger colliders count, and their tag decides which NPC is talking.
			if (collider.isTrigger) {
				switch (collider.tag) {
				case("StartNPC"):
					idNPC = 0;
					dialog ();		
					isChating = true;
					break;
				case("LabyrintKeeper"):
				
					idNPC = 1;
					dialog ();		
					isChating = true;
					break;
				}
			}
		} 
	}

	public void checkLanguage(){
	
		// Russian and Belarusian pick the Russian text; every other language falls back to
		// English.
		switch(Application.systemLanguage)
		{
		case SystemLanguage.Russian : 
			lang = 0;
			break;
		case SystemLanguage.Belarusian : 
			lang = 0;
			break;
		case SystemLanguage.English : 
			lang = 1;
			break;
		default:  
			lang = 1;
			break;
		}
	}
	public void dialog (){
		
		// The language is checked again on each call, so the tables follow the current system
		// language.
		checkLanguage();

		
		if (idNPC == 0) {
			tempMessage = AllMessages[lang][0];
			if (startNPCDialogCounter < tempMessage.Length) {

				// The first line also swaps the main UI for the dialog panel; later lines only
				// replace the text.
				if (!dialogUI.activeSelf) {
					dialogUI.SetActive (true);
					mainUI.SetActive (false);
					tempMessage = AllMessages[lang][0];
					dialogText.text = tempMessage[startNPCDialogCounter]; //Update message
					startNPCDialogCounter++; //Increment count of passed messages
					
				}
				else {
					dialogText.text = tempMessage[startNPCDialogCounter]; //Update message
					startNPCDialogCounter++; //Increment count of passed messages
				}


			} 
			else {
				
				if(!isAxeGiven) {
					isAxeGiven=true;
					GetComponent<InventoryDB> ().addItem(new ContentOfInventory{ id = 1,name="Axe",count=1});
					GetComponent<InventoryDB>().SystemsCore.GetComponent<TutorialSystem>().startTutorial();
				}
				mainUI.SetActive (true);  // Finish with dialog with Start NPC and change pointer to labyrintKeeper
				dialogUI.SetActive (false);
				pointer.isShow = true;
				isChating = false;
				 pointer.target = labyrintKeeper;
				
				
				
			}
			
		} 
		else if (idNPC == 1) {
			if(!isStaffTaken){
				tempMessage = AllMessages[lang][1];
			}else{
				if(!isKeeperCounterReset){
					keeperDialogCounter=0;
					isKeeperCounterReset = true;
				}
				tempMessage = AllMessages[lang][2];
			}
			
			if (keeperDialogCounter < tempMessage.Length) {
				Debug.Log(tempMessage.Length);
				if (!dialogUI.activeSelf) {
					dialogUI.SetActive (true);
					mainUI.SetActive (false);
					dialogText.text = tempMessage[keeperDialogCounter]; //Update message
					keeperDialogCounter++; //Increment count of passed messages
				}
				else{
					dialogText.text = tempMessage[keeperDialogCounter]; //Update message
					keeperDialogCounter++; //Increment count of passed messages
				}
				
			} 
			else {

				// The reward is paid only when the after-staff dialogue ends, and clearing
				// isStaffTaken stops a repeat payment. Integer Random.Range excludes its maximum,
				// giving 90 to 109 gold and 1 to 3 crystals.
				if(isStaffTaken)
				{ //add gold
					isStaffTaken=false;
					GetComponent<PlayerStats>().goldValue+=UnityEngine.Random.Range(90, 110);
					GetComponent<PlayerStats>().crystalValue+=UnityEngine.Random.Range(1, 4);
					
				}
				mainUI.SetActive (true);  // Finish with dialog with Keeper
				dialogUI.SetActive (false);
				pointer.isShow = true;		

				//if labyrintStaff not found - search again
				if (labyrintStaff == null) {
					labyrintStaff = GameObject.FindGameObjectWithTag("LabyrintStaff");
					
				}
				// After the keeper dialogue ends, the pointer is aimed at the staff.
				pointer.target = labyrintStaff;
				isChating = false;
			}
		}
	}
	
}
