/*
 * Performs a blocking GET with a 20-second timeout and returns the body as text, or null if any
 * exception is thrown.
 */
using UnityEngine;
using System.IO;
using System.Net;    

public class HTTPRequest {
	
	
	
	// Get Response
	
	
	private static string cookie = null;

	public static string getResponse(string url){
		
		try{
			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			req.Timeout = 20000;
			if (cookie != null) req.Headers.Add("Cookie: "+cookie);
			using HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
			// Only a response that arrives while no cookie is stored sets it; that value is then
			// sent as a header on later requests.
			if (cookie == null){
				cookie = resp.GetResponseHeader("Set-Cookie");
			}
	        using StreamReader loResponseStream = new StreamReader(resp.GetResponseStream());    
	        string response = loResponseStream.ReadToEnd();
	        loResponseStream.Close();
	        resp.Close();
			return response;             
		}
		catch(System.Exception){
		}
		return null;
		
		
	}
}
