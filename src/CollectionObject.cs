/*
 * Fills an avatar's collection card from GameDataManager. The sprite is scaled so its longer side
 * spans 200 units, and the name and description come from language-chosen columns. A '¥' in the
 * description becomes a line break, and the lock flag picks which object is shown.
 */
using UnityEngine;

public class CollectionObject : MonoBehaviour {


		public SpriteRenderer avatarImage;
		public UILabel avatarName;
		public UILabel avatarCollectionText;
		private GameDataManager gameDataManagerObj;
		public GameObject lockObj;
		public GameObject collectionObj;

		private string avatarNameColumn = "avatarNameText";
		private string avatarCollectionTextColumn = "avatarCollectionText";

		private string avatarNameColumn_English = "avatarName_English";
		private string avatarTextColumn_English = "avatarText_English";




	// Use this for initialization
	void Start () {
	
			SetGameDataManager ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}


		public void SetCollectionData(int avatarNo, bool lockFlag){
		
				float textureValue = 0.0f;
				float scaleSize = 100.0f;
				string tmpAvatarText = string.Empty;


				SetGameDataManager ();

				avatarImage.sprite = gameDataManagerObj.GetAvatarSpriteList (avatarNo);

				// A sprite with bounds 4 by 2 uses 4, giving a scale of 200 / 4 = 50.
				if (avatarImage.sprite.bounds.size.x < avatarImage.sprite.bounds.size.y) {
			
						textureValue = avatarImage.sprite.bounds.size.y;

				} else {
			
						textureValue = avatarImage.sprite.bounds.size.x;
				}

				scaleSize = 200.0f / textureValue;

				avatarImage.transform.localScale = new Vector3 (scaleSize,scaleSize,1.0f);


				// When CheckUseLanguage returns true the default columns are read; otherwise the
				// _English columns are used.
				if (gameDataManagerObj.CheckUseLanguage ()) {


						avatarName.text = gameDataManagerObj.GetAvatarCollectionText (avatarNo, avatarNameColumn);
						tmpAvatarText = gameDataManagerObj.GetAvatarCollectionText (avatarNo, avatarCollectionTextColumn);

				} else {



						avatarName.text = gameDataManagerObj.GetAvatarCollectionText (avatarNo, avatarNameColumn_English);
						tmpAvatarText = gameDataManagerObj.GetAvatarCollectionText (avatarNo, avatarTextColumn_English);

				}
			// "a¥b¥c" becomes "a\nb\nc"; the last piece gets no trailing break.
			string[] strArray =  tmpAvatarText.Split('¥');


			string buf = string.Empty;

			for(int i=0;i<strArray.Length;i++){
			
				string enter="\n";

				if(i+1 >= strArray.Length){
					enter=string.Empty;
				}

				buf=buf+strArray[i]+enter;
			}

	
				avatarCollectionText.text = buf;
				// A locked avatar shows lockObj and hides the card content.
				lockObj.SetActive (lockFlag);
				collectionObj.SetActive (!lockFlag);

		}

		/// <summary>
		/// Caches the lookup so FindObjectOfType runs only while the field is null.
		/// </summary>
		private void SetGameDataManager(){
		
				if (gameDataManagerObj == null) {
			
						gameDataManagerObj = FindObjectOfType<GameDataManager> (); 
				}
		}
}
