/*
 * Randomises a character's hair mesh and hair material and, for team players, sets the body
 * texture from the team data. Start picks one hair and material for each side, shows side 0's,
 * then textures the player_normal_mesh child; keeperChangeTexture later swaps a keeper between the
 * two stored looks. Hair is shown by walking the transform tree, enabling the matching child and
 * hiding other hair children.
 */
using UnityEngine;

public class personalizer : MonoBehaviour {

	
	public Material[] hairMaterial;
	private static string[] hairNames	= {"hair0", "hair1", "hair2", "hair3", "hair4", "hair5", "hair6", "hair7", "asdasd"};
	public bool darkSkin;
	
	
	public void ShowHair(int id){
		// Clamps to 0..8, the valid indices of hairNames; the -1 passed on asks for a random
		// material.
		if(id < 0)
			id = 0;
		else if(id > 8)
			id = 8;
		ShowHair(this.transform, personalizer.hairNames[id], -1);
	}
	
	int calculateRandomHair(){
		// Gives 0..8, since Random.value*100 lies in 0..100 and 100 % 9 = 1; dark skin moves 3 to
		// 4 and 5 to 6.
		int hair = ((int)(Random.value*100)) % 9;
		if(darkSkin && (hair==3 || hair == 5 || hair == 9)) 
			hair++;
		
		return hair;
	}
	
	
	int calculateRandomHairMaterial(){
		// Gives 0..4 as an index into hairMaterial, so that array needs at least five entries;
		// dark skin moves 1 to 2 and 3 to 4.
		int rand = ((int)(Random.value*100)) % 5;
		if(darkSkin){
			if(rand == 1 || rand == 3) rand++;
		}
		return rand;
	}
	
	
	//Metode per canviar el pentinat de l'avatar
	public void ShowHair(Transform obj, string mesh, int materialNum){
		// Children whose name contains hair are hidden without being searched; all other
		// non-matching children are searched recursively, so the named mesh can sit at any depth.
		foreach(Transform t in obj){
			if(t.name == mesh){
				
				
				t.renderer.enabled = true;
				t.renderer.material = this.hairMaterial[(materialNum == -1)? this.calculateRandomHairMaterial(): materialNum];
			}
			else if(t.name.Contains("hair"))
				t.renderer.enabled = false;
			else{
				//Cridem recursivament als fills
				ShowHair(t, mesh, materialNum);
				
			}
		}
		
	}
	
	private int hair0, hair1, hairMaterial0, hairMaterial1;
	private Texture2D gk0Text, gk1Text;
	public bool doautotexture = true;
	public int teamTexture;
	
	public void keeperChangeTexture(int team){
		print("keeperChangeTexture " + team);
		foreach(Transform t in this.transform){
			// Restores the hair and material chosen in Start for that side, so Start must have run
			// first.
			if(t.name == "striker3d_avatar_GK_01"){
				if(team == 0){
					t.renderer.material.mainTexture = gk0Text;
					this.ShowHair(this.transform, hairNames[this.hair0], this.hairMaterial0);
				}
				else{
					t.renderer.material.mainTexture = gk1Text;
					this.ShowHair(this.transform, hairNames[this.hair1], this.hairMaterial1);
				}
			}
			
		}
		
	}

	void Start () {

		gk0Text = (Texture2D) Resources.Load("player_textures/avatar_full_Czechrepublic_gk_df", typeof(Texture2D));
		gk1Text = (Texture2D) Resources.Load("player_textures/avatar_full_denmark_gk_df", typeof(Texture2D));


		this.hair0 = this.calculateRandomHair();
		this.hair1 = this.calculateRandomHair();
		this.hairMaterial0 = this.calculateRandomHairMaterial();
		this.hairMaterial1 = this.calculateRandomHairMaterial();
		this.ShowHair(this.transform, hairNames[this.hair0], this.hairMaterial0);

		// Referees and objects with doautotexture off keep their hair but skip the team body
		// texture.
		if(this.gameObject.tag.Equals("referee"))
			return;

		if(!this.doautotexture)
			return;

		if(this.teamTexture == 0){
			//Canviem la text del personatge
			foreach(Transform t in this.transform){
				if(t.name == "player_normal_mesh"){
					// For these two teams a model without dark skin takes the uncached texture;
					// every other case uses getPlayerTexture.
					if(GlobalData.team1.name.Equals("France") || GlobalData.team1.name.Equals("England")){
						if(darkSkin)
							t.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team1.texture);
						else
							t.renderer.material.mainTexture = PlayerTextures.getPlayerTextureUncached(GlobalData.team1.texture);
					}
					else{
						t.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team1.texture);
					}
				}
			}
		}
		else{
			//Canviem la text del personatge
			foreach(Transform t in this.transform){
				if(t.name == "player_normal_mesh"){
					if(GlobalData.team2.name.Equals("France") || GlobalData.team2.name.Equals("England")){
						if(darkSkin)
							t.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team2.texture);
						else
							t.renderer.material.mainTexture = PlayerTextures.getPlayerTextureUncached(GlobalData.team2.texture);
					}
					else{
						t.renderer.material.mainTexture = PlayerTextures.getPlayerTexture(GlobalData.team2.texture);
					}
				}
			}
		}
	}
}
