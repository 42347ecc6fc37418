/*
 * Holds a test screen of three buttons that start web request coroutines. The login request saves
 * a session cookie in a static field, which the GET request then sends as a Cookie header before
 * decoding the AMF3 reply into a Result. The POST request sends a form and only logs the outcome.
 * Results show in a label that addInfo keeps to at most five lines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using FluorineFx.AMF3;

public class loginTest : MonoBehaviour
{
	string	m_info	=	"Nothing";
	private static int infoLine;
	private Dictionary<string,object> o;
	private static string url_login	=	"http://game-server.example:7002/cm?&un=USERNAME_PLACEHOLDER&pw=PASSWORD_PLACEHOLDER&_=1414403699820";
	private static string url_initData_head = "http://game-server.example:7002/m;";
	private static string url_initData_tail = "?&action=PlayerAction&command=initData&_=1406702343678";
	private static string url_initData = "http://game-server.example:7002/m?&action=PlayerAction&command=initData&_=1406702343678";
		
	
	private static string  cookies = string.Empty;


	private static string  info=string.Empty;
	
	void  Start (){}
		
	// Update is called once per frame
	void  Update () {}
		
		
	void  OnGUI (){
			
		if (GUI.Button (new Rect(100,226,100,100),StringConstants.LOGIN_LOGIN_UI_LABEL)) {
			StartCoroutine (testLoginRequest ());
			print ("login success");
		}
			
		if (GUI.Button (new Rect(200,326,200,150),"testGet")) {
			StartCoroutine(testWWWRequest());
 
			print (m_info);
		}

		if (GUI.Button (new Rect(300,426,200,150),"testPost")) {
			Dictionary<string,string> secure_form = new Dictionary<string,string>();
			StartCoroutine(POST(url_initData,secure_form));
			
			print (m_info);
		}
			
		GUI.Label (new Rect(300,50,500,200),info);
				 
	}
	
	private void addInfo(string infoString) {
		// Keeps the label short: the fifth call brings infoLine to 5, so the sixth call clears the
		// text and starts counting again.
		if (infoLine>4) {
			info = string.Empty;
			infoLine = 0;
		}

		info += infoString+"\n";
		infoLine++;
	}		
		
	IEnumerator testLoginRequest() {
		WWW	www = new WWW(url_login);
		yield return	www;
		if (www.error	!=	null) {
			m_info	=	www.error;
			yield	break;
		}

		addInfo (www.text);
		
		// Everything after the last '>' in the body is taken as the session id, so a body ending
		// in '>abc' gives 'JSESSIONID=abc;'.
		int	index = www.text.LastIndexOf(">");
		cookies = "JSESSIONID="+www.text.Substring(index+1,www.text.Length-index-1)+";";
		addInfo ("Cookies: "+cookies);
		m_info = www.text;
	}
	IEnumerator POST(string url, Dictionary<string, string> post) 
	{ 
		WWWForm form = new WWWForm(); 
		foreach(KeyValuePair<string, string> post_arg in post) 
		{ 
			form.AddField(post_arg.Key, post_arg.Value); 
		} 
		WWW www = new WWW(url, form); 
		
		yield return www; 
		
		if (www.error != null)
		{ 
			Debug.Log("error is :" + www.error); 
		}
		else
		{
			Debug.Log("request ok : " +www.text); 
		}
	} 
	IEnumerator testWWWRequest() {
		WWW www = null;
		Dictionary<string,string> requestHeader=new Dictionary<string, string>();
		requestHeader.Add ("Cookie",cookies);
		
		// Null post data makes this a GET. The cookie is empty until a login has succeeded.
		www = new WWW(url_initData, null, requestHeader);
		yield return www;
		if (www.error!=null) {
			m_info = www.error;
			yield break;
		}
		
		// The body is read as one AMF3 object from position 0 and cast to a string-keyed
		// dictionary.
		FluorineFx.AMF3.ByteArray br=new ByteArray(new MemoryStream(www.bytes));
		br.Position=0;
		
		o=(Dictionary<string,object>)br.ReadObject();
		if (o==null) {
			print ("decode fail");
		}
		// Parse errors are printed, not thrown, so the coroutine simply ends.
		try {
			Result r = (Result)DataParse.parseAmfData (o);
			addInfo ("EK:"+r.getExceptionKey ());
		} catch (Exception e) {
			print (e.Message);
		}
		
	}  
		
}
