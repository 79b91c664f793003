/*
 * Loads player avatar textures from Resources by name, either from a lazily created static
 * dictionary cache or freshly on every call.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerTextures
{
	private static Dictionary<string,Texture2D> dictionary = null;
	public static Texture2D getPlayerTexture(string name){	
		if (dictionary == null)
			dictionary = new Dictionary<string,Texture2D>();
		Texture2D texture;
		if (!dictionary.TryGetValue(name, out texture))
		{
			texture = (Texture2D) Resources.Load("player_textures/avatar_full_df_"+name, typeof(Texture2D));
			// A null result for a missing asset is cached too, so that name is never retried.
			dictionary.Add(name,texture);
		}
		return texture;
	}

	public static Texture2D getPlayerTextureUncached(string name)
	{
		Texture2D texture = (Texture2D)Resources.Load("player_textures/avatar_full_df_"+name, typeof(Texture2D));
		return texture;
	}
	
}
