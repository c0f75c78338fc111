using UnityEngine;

using System.Collections;
using System.Collections.Generic; //List 객체를 사용하기 위해

using NE.Hsp;

/// <summary>
/// 페이스북 플러그인을 제어한다.
/// </summary>
public class HSPFacebook
{
	/// <summary>
	/// 페이스북 로그인 콜백 함수
	/// </summary>
	public interface HSPFacebookLoginCB
	{
		/// <summary>
		/// 페이스북 로그인 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnLogin(HSPResult result);
	}

	/// <summary>
	/// 페이스북 로그아웃 콜백 함수
	/// </summary>
	public interface HSPFacebookLogoutCB
	{
		/// <summary>
		/// 페이스북 로그아웃 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnLogout(HSPResult result);
	}
	
	/// <summary>
	/// 페이스북 권한 검사 콜백 함수
	/// </summary>
	public interface HSPFacebookVerifyAuthenticationCB
	{
		/// <summary>
		/// 페이스북 권한 검사 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnAuthenticationVerify(HSPResult result);
	}

	/// <summary>
	/// 페이스북 피드 콜백 함수
	/// </summary>
	public interface HSPFacebookFeedCB
	{
		/// <summary>
		/// 페이스북 피드 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnFeed(HSPResult result);
	}

	/// <summary>
	/// 페이스북 업로드 이미지 콜백 함수
	/// </summary>
	public interface HSPFacebookUploadImageCB
	{
		/// <summary>
		/// 페이스북 업로드 이미지 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnImageUpload(HSPResult result);
	}

	/// <summary>
	/// 페이스북 업로드 스크린샷 콜백 함수
	/// </summary>
	public interface HSPFacebookUploadScreenShotCB
	{
		/// <summary>
		/// 페이스북 업로드 스크린샷 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnImageUpload(HSPResult result);
	}

	/// <summary>
	/// 페이스북 피드(UI) 콜백 함수
	/// </summary>
	public interface HSPFacebookFeedByUICB
	{
		/// <summary>
		/// 페이스북 피드(UI) 콜백 함수
		/// </summary>
		/// <param name="result"></param>
		void OnFeed(HSPResult result);
	}

	/// <summary>
	/// 페이스북 업로드 스크린샷(UI) 콜백 함수
	/// </summary>
	public interface HSPFacebookUploadScreenShotByUICB
	{
		/// <summary>
		/// 페이스북 업로드 스크린샷(UI) 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnImageUpload(HSPResult result);
	}

	/// <summary>
	/// 페이스북 업로드 이미지(UI) 콜백 함수
	/// </summary>
	public interface HSPFacebookUploadImageByUICB
	{
		/// <summary>
		/// 페이스북 업로드 이미지(UI) 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnImageUpload(HSPResult result);
	}

	/// <summary>
	/// 페이스북 userName 요청 콜백 함수
	/// </summary>
	public interface HSPFacebookRequestUserNameCB
	{
		/// <summary>
		/// 페이스북 userName 요청 콜백 함수
		/// </summary>
		/// <param name="name">유저 이름</param>
		/// <param name="result">요청 결과</param>
		void OnUserNameReceive(string name, HSPResult result);
	}

	/// <summary>
	/// 페이스북 HSP 회원번호 조회 콜백 함수
	/// </summary>
	public interface HSPFacebookQueryHSPMemberNosCB
	{
		/// <summary>
		/// 페이스북 HSP 회원번호 조회 콜백 함수
		/// </summary>
		/// <param name="fbFriendList">fbFriendList</param>
		/// <param name="result">요청 결과</param>
		void OnHSPMemberNosReceive(List<HSPFacebookProfile> fbFriendList, HSPResult result);
	}

	/// <summary>
	/// 페이스북 AppRequest 콜백 함수
	/// </summary>
	public interface HSPFacebookSendAppRequestCB
	{
		/// <summary>
		/// 페이스북 AppRequest 콜백 함수
		/// </summary>
		/// <param name="result">요청 결과</param>
		void OnAppRequestSend(HSPResult result);
	}

	/// <summary>
	/// Every member is static. An instance carries nothing and is not needed to call them.
	/// </summary>
	public HSPFacebook()
	{
	}

	/// <summary>
	/// 페이스북 로그인 진행
	/// </summary>
	/// <param name="force">허락을 강제로 물을지의 여부 (true : 허락을 강제로 묻는다, false : 허락을 강제로 묻지 않는다.)</param>
	/// <param name="callback">페이스북 로그인 콜백</param>
	public static void Login(bool force, HSPFacebookLoginCB callback) 
	{
		HSPLog.Debug (string.Format ("Login. Is forced? {0}", force));

		// As in HSPCore, the callback key is taken first and then passed with the native request
		// so the result reaches this callback.
		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_facebook_login (force, key);
	}

	/// <summary>
	/// 페이스북 로그아웃 진행
	/// </summary>
	/// <param name="callback">페이스북 로그아웃 콜백</param>
	public static void Logout(HSPFacebookLogoutCB callback) 
	{
		HSPLog.Debug ("Logout");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_facebook_logout (key);
	}
	
	/// <summary>
	/// 페이스북 OAuth Access Token 검증
	/// </summary>
	/// <param name="callback">페이스북 권한 검사 콜백</param>
	public static void VerifyAuthentication(HSPFacebookVerifyAuthenticationCB callback) 
	{
		HSPLog.Debug ("Verify authentication");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_facebook_verifyAuthentication (key);
	}

	/// <summary>
	/// 이미지 URL을 이용하여 페이스북 Feed 요청
	/// </summary>
	/// <param name="doAuthentication">userid를 이용하여 권한을 검사할지에 대한 여부 (true : 이미 로그인하여 관련 계정을 이용하고 있는 개체를 확인하여 이전에 동의 하였는지 여부 확인, false : 해당 이미 로그인 되어 있는 계정 식별자를 확인하지 않는다.)</param>
	/// <param name="message">페이스북 타임라인에 남기는 메시지</param>
	/// <param name="imageURL">페이스북 이미지 URL을 감싸고 있는 img 태그내 SRC의 0OOO 길이의 문자열(최대 지원 길이 2048)</param>
	/// <param name="name">0OOO 길이의 제목</param>
	/// <param name="link">1OOO 길이의 URL로 된 http/https 링크</param>
	/// <param name="captionLink">2OOO 길이의 캡션</param>
	/// <param name="descriptionLink">3OOO 길이의 게시될 글의 내용</param>
	/// <param name="callback">페이스북 피드 콜백</param>
	public static void Feed(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, HSPFacebookFeedCB callback) 
	{
		HSPLog.Debug (string.Format ("Feed. Do auth : {0}, message : {1}",
		                                 doAuthentication, message));

		int key = HSPCallbackHandler.RegisterCallback (callback);
		// All strings are forwarded exactly as given. Their length limits are checked on the
		// native side, if anywhere, not here.
		HSPUnityPluginController.hsp_facebook_feed (doAuthentication, message, imageURL, name, link, captionLink, descriptionLink, key);
	}

	/// <summary>
	/// 페이스북 이미지 업로드 요청
	/// </summary>
	/// <param name="doAuthentication">userid를 이용하여 권한을 검사할지에 대한 여부 (true : 이미 로그인하여 관련 계정을 이용하고 있는 개체를 확인하여 이전에 동의 하였는지 여부 확인, false : 해당 이미 로그인 되어 있는 계정 식별자를 확인하지 않는다.)</param>
	/// <param name="message">페이스북 타임라인에 남기는 메시지</param>
	/// <param name="imagePath">단말상의 이미지 이름(최대 지원 길이 2048)</param>
	/// <param name="callback">페이스북 이미지 업로드 콜백</param>
	public static void UploadImage(bool doAuthentication, string message, string imagePath, HSPFacebookUploadImageCB callback) 
	{
		HSPLog.Debug (string.Format ("Upload image. Do auth : {0}, message : {1}",
									 doAuthentication, message));

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_facebook_uploadImagePath (doAuthentication, message, imagePath, key);
	}
	
	/// <summary>
	/// 페이스북 스크린샷 업로드 요청 
	/// </summary>
	/// <param name="doAuthentication">userid를 이용하여 권한을 검사할지에 대한 여부 (true : 이미 로그인하여 관련 계정을 이용하고 있는 개체를 확인하여 이전에 동의 하였는지 여부 확인, false : 해당 이미 로그인 되어 있는 계정 식별자를 확인하지 않는다.)</param>
	/// <param name="message">페이스북 타임라인에 남기는 메시지</param>
	/// <param name="callback">페이스북 스크린샷 업로드 콜백</param>
	public static void UploadScreenShot(bool doAuthentication, string message, HSPFacebookUploadScreenShotCB callback) 
	{
		HSPLog.Debug (string.Format ("Upload screenshot. Do auth : {0}, message : {1}",
									 doAuthentication, message));

		// CaptureScreenshot only requests the capture. The file is written when the current frame
		// ends, not during this call, so the native upload starts on the next frame. No file name
		// is passed to the native call below, so the native side has to look for this same fixed
		// name.
		Application.CaptureScreenshot ("facebookScreenShot.png");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPlugin.instance.controller.StartCoroutine (AfterCapture (delegate() {
			HSPUnityPluginController.hsp_facebook_uploadScreenShot (doAuthentication, message, key);
		}));
	}

	/// <summary>
	/// Runs the upload on the next frame, after the frame that writes the screenshot has ended.
	/// </summary>
	private static IEnumerator AfterCapture(System.Action upload)
	{
		yield return null;
		upload();
	}

	/// <summary>
	/// 이미지 URL을 이용하여 페이스북 Feed 요청 (from UI)
	/// </summary>
	/// <param name="doAuthentication">userid를 이용하여 권한을 검사할지에 대한 여부 (true : 이미 로그인하여 관련 계정을 이용하고 있는 개체를 확인하여 이전에 동의 하였는지 여부 확인, false : 해당 이미 로그인 되어 있는 계정 식별자를 확인하지 않는다.)</param>
	/// <param name="message">페이스북 타임라인에 남기는 메시지</param>
	/// <param name="imageURL">페이스북 이미지 URL을 감싸고 있는 img 태그내 SRC의 0OOO 길이의 문자열(최대 지원 길이 2048)</param>
	/// <param name="name">0OOO 길이의 제목</param>
	/// <param name="link">1OOO 길이의 URL로 된 http/https 링크</param>
	/// <param name="captionLink">2OOO 길이의 캡션</param>
	/// <param name="descriptionLink">3OOO 길이의 게시될 글의 내용</param>
	/// <param name="callback">페이스북 피드 콜백</param>
	public static void FeedByUI(bool doAuthentication, string message, string imageURL, string name, string link, string captionLink, string descriptionLink, HSPFacebookFeedByUICB callback) 
	{
		HSPLog.Debug (string.Format ("Feed. Do auth : {0}, message : {1}",
		                             doAuthentication, message));

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_facebook_feedByUI (doAuthentication, message, imageURL, name, link, captionLink, descriptionLink, key);
	}

	/// <summary>
	/// 페이스북 스크린샷 업로드 요청 (from UI)
	/// </summary>
	/// <param name="doAuthentication">userid를 이용하여 권한을 검사할지에 대한 여부 (true : 이미 로그인하여 관련 계정을 이용하고 있는 개체를 확인하여 이전에 동의 하였는지 여부 확인, false : 해당 이미 로그인 되어 있는 계정 식별자를 확인하지 않는다.)</param>
	/// <param name="message">페이스북 타임라인에 남기는 메시지</param>
	/// <param name="callback">페이스북 스크린샷 업로드 콜백</param>
	public static void UploadScreenShotByUI(bool doAuthentication, string message, HSPFacebookUploadScreenShotByUICB callback) 
	{
		HSPLog.Debug (string.Format ("Upload screenshot. Do auth : {0}, message : {1}",
		                             doAuthentication, message));

		// This uses the same fixed file name as UploadScreenShot. Both flows write to one file, so
		// a newer capture replaces the older one; the upload also waits for the next frame.
		Application.CaptureScreenshot ("facebookScreenShot.png");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPlugin.instance.controller.StartCoroutine (AfterCapture (delegate() {
			HSPUnityPluginController.hsp_facebook_uploadScreenShotByUI (doAuthentication, message, key);
		}));
	}

	/// <summary>
	/// 페이스북 이미지 업로드 요청 (from UI)
	/// </summary>
	/// <param name="doAuthentication">userid를 이용하여 권한을 검사할지에 대한 여부 (true : 이미 로그인하여 관련 계정을 이용하고 있는 개체를 확인하여 이전에 동의 하였는지 여부 확인, false : 해당 이미 로그인 되어 있는 계정 식별자를 확인하지 않는다.)</param>
	/// <param name="message">페이스북 타임라인에 남기는 메시지</param>
	/// <param name="imagePath">단말상의 이미지 이름(최대 지원 길이 2048)</param>
	/// <param name="callback">페이스북 이미지 업로드 콜백</param>
	public static void UploadImageByUI(bool doAuthentication, string message, string imagePath, HSPFacebookUploadImageByUICB callback) 
	{
		HSPLog.Debug (string.Format ("Upload image. Do auth : {0}, message : {1}",
		                             doAuthentication, message));

		int key = HSPCallbackHandler.RegisterCallback (callback);
		HSPUnityPluginController.hsp_facebook_uploadImagePathByUI (doAuthentication, message, imagePath, key);
	}
	
	/// <summary>
	/// 페이스북 유저 이름 요청 ('로그인'하신 페이스북 계정의 ID)
	/// </summary>
	/// <param name="idCode">facebookid</param>
	/// <param name="callback">페이스북 유저 이름 요청 콜백</param>
	public static void RequestUserName(string idCode, HSPFacebookRequestUserNameCB callback) 
	{
		HSPLog.Debug (string.Format ("Request user name. ID code : {0}", idCode));

		int key = HSPCallbackHandler.RegisterCallback (callback);
		// idCode is forwarded unchanged and logged in full at debug level.
		HSPUnityPluginController.hsp_facebook_requestUserName (idCode, key);
	}

	/// <summary>
	/// 페이스북 회원번호 조회
	/// </summary>
	/// <param name="fbIds">FB ID List</param>
	/// <param name="callback">회원번호 조회 콜백</param>
	public static void QueryHSPMemberNos(List<string> fbIds, HSPFacebookQueryHSPMemberNosCB callback)
	{
		HSPLog.Debug ("Query HSP member no");

		int key = HSPCallbackHandler.RegisterCallback (callback);
		// Copies the list into an array in enumeration order for the native call. Duplicate IDs
		// pass through as they are, and an empty list sends a zero-length array.
		string[] fbIdsArray = new string[fbIds.Count];
		int index = 0;
		foreach (string fbId in fbIds) {
			fbIdsArray[index] = fbId;
			index++;
		}

		HSPUnityPluginController.hsp_facebook_queryHSPMemberNos (fbIdsArray, key);
	}

	/// <summary>
	/// AppRequest 보내기(FB ID List) 
	/// </summary>
	/// <param name="fbIds">FB ID List</param>
	/// <param name="message">전송할 message</param>
	/// <param name="callback">AppRequest 리스너</param>
	public static void SendAppRequest(List<string> fbIds, string message, HSPFacebookSendAppRequestCB callback) 
	{
		HSPLog.Debug ("Send AppRequest");

		int key = HSPCallbackHandler.RegisterCallback(callback);
		// Same copy as in QueryHSPMemberNos. Order and duplicates are kept, and an empty list
		// sends a zero-length array.
		string[] fbIdsArray = new string[fbIds.Count];
		int index = 0;
		foreach (string fbId in fbIds) {
			fbIdsArray[index] = fbId;
			index++;
		}

		HSPUnityPluginController.hsp_facebook_sendAppRequest(fbIdsArray, message, key);
	}

	/// <summary>
	/// OAuth 정보 객체 반환
	/// </summary>
	/// <returns>OAuth 정보 객체</returns>
	public static HSPOAuth20 GetOAuthInfo()
	{
		int handle = HSPUnityPluginController.hsp_facebook_getOAuthInfo();
		
		// Only -1 means there is no OAuth info and yields null. Any other value is wrapped as a
		// handle in HSPOAuth20.
		if (handle == -1) {
		    return null;
		}

		return new HSPOAuth20(handle);
	}
}
