/// <summary>
/// Builds request objects for login, registration and in-app verification. Each builder fills the
/// call_params dictionary that the request constructor has already created, using the key names in
/// RequestParamKeys, so the server sees exactly those strings. Every request carries the same build
/// type, app type and IMEI value, plus a page name that differs per call.
/// </summary>
public static class RequestBuilder
{
    /// <summary>
    /// Wire names for request parameters: changing a value changes the key the server receives,
    /// while code that refers to the constant names keeps compiling unchanged.
    /// </summary>
    public static class RequestParamKeys
    {
        public const string IMEI_Alias = "imeiNumber";
        public const string BuildTypeAlias = "buildType";
        public const string AppTypeAlias = "appType";
        public const string PageNameAlias = "PageName";
        public const string EmailAlias = "eid";
        public const string GangNameAlias = "name";
        public const string GangIDAlias = "gangId";
        public const string GameIDAlias = "gameKey";
        public const string ItemIDAlias = "ItemId";
		public const string IsDiscountedAlias = "IsDiscounted";
        public const string RefillTpyeAlias = "Id";
        public const string SyncEnergyAlias = "CurrentEnergy";
        public const string SyncHealthAlias = "CurrentHealth";
        public const string SyncStaminaAlias = "CurrentStamina";
        public const string SyncMissionStartStatusAlias = "missionStart";
        public const string SyncMissionTypeAlias = "missionType";
        public const string SyncMissionIDAlias = "missionID";
		public const string MissionCompleteKillPointsAlias = "KillPointsGained";
		public const string MissionCompleteXPPointsAlias = "ExperiencePointsGained";
		public const string MissionCompleteCashAlias = "CashGained";
		public const string MissionCompleteGoldAlias = "GoldGained";
        public const string LeaderboardTypeAlias = "leaderBoardCategory";
        public const string InAppSignatureAlias = "signature";
        public const string InAppJSONDataAlias = "jsonData";
        public const string InAppActionTypeAlias = "actionType";
        public const string InAppOrderIDAlias = "orderId";
        public const string InAppMarketAlias = "market";
        public const string cashDelta = "cashTodeduct";
        public const string goldDelta = "goldTodeduct";
		public const string IsUpgradeItems = "IsUpgradeItems";
	}

    #region Request Submission
    /// <summary>
    /// The call_params = { ... } syntax calls Add on the existing dictionary instead of replacing
    /// it. It therefore depends on the request constructor having created call_params, and a
    /// repeated key would throw when the object is built.
    /// </summary>
    public static request GetLoginRequestObject()
    {
        request loginRequest = new request
        {
            call_params = { 
                            { RequestParamKeys.BuildTypeAlias, 1 },
                            { RequestParamKeys.AppTypeAlias, 2600 },
                            { RequestParamKeys.PageNameAlias, "gw3d_login.aspx" },
							{ RequestParamKeys.IMEI_Alias,ServerConstants.IMEI_VALUE }}
        };
        return loginRequest;
    }

    /// <summary>
    /// Uses the same fixed entries as login, plus the email and gang name passed in. Null arguments
    /// are stored as they are, since the dictionary accepts null values.
    /// </summary>
    public static request GetRegistrationRequestObject(string email, string gangName)
    {
        request registrationRequest = new request
        {
            call_params = { 
                            { RequestParamKeys.BuildTypeAlias, 1 },
                            { RequestParamKeys.AppTypeAlias, 2600 },
							{ RequestParamKeys.IMEI_Alias, ServerConstants.IMEI_VALUE },
                            { RequestParamKeys.PageNameAlias, "gw3d_register.aspx" },
                            { RequestParamKeys.EmailAlias,email },
                            { RequestParamKeys.GangNameAlias,gangName } 
                          }
        };
        return registrationRequest;
    }

	/// <summary>
	/// Adds the fixed game key and market values, then the purchase data exactly as given:
	/// jsonData, signature and orderID as strings, actionType as a boxed int. No checking is done
	/// on any of them here.
	/// </summary>
	public static request GetInAppVerifyRequestObject(int actionType, string jsonData, string signature, string orderID)
	{
		request inAppVerificationRequest = new request
		{
			call_params = { 
                            { RequestParamKeys.BuildTypeAlias, 1 },
                            { RequestParamKeys.AppTypeAlias, 2600 },
                            { RequestParamKeys.PageNameAlias, "gw3d_inAppServerLogs.aspx" },
							{ RequestParamKeys.IMEI_Alias, ServerConstants.IMEI_VALUE },
							{ RequestParamKeys.GameIDAlias, "com.ixterix.stickman.battle.royale" },
							{ RequestParamKeys.InAppMarketAlias, "google" },
							{ RequestParamKeys.InAppActionTypeAlias,actionType },
							{ RequestParamKeys.InAppJSONDataAlias,jsonData },
							{ RequestParamKeys.InAppSignatureAlias,signature },
							{ RequestParamKeys.InAppOrderIDAlias,orderID }
						  }
		};

		return inAppVerificationRequest;
	}
    #endregion
}
