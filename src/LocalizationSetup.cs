internal static class LocalizationSetup {
    public static void RegisterStringPairs() {
        LocalizationService instance = LocalizationService.GetInstance();
        System.Collections.Generic.Dictionary<string, string> dictionary = new System.Collections.Generic.Dictionary<string, string>() {
            {
                StringDecoder.GetString(28920671),
                StringDecoder.GetString(28920680)
            },
            {
                StringDecoder.GetString(28920706),
                StringDecoder.GetString(28920740)
            },
            {
                StringDecoder.GetString(28920766),
                StringDecoder.GetString(28920778)
            },
            {
                StringDecoder.GetString(28920792),
                StringDecoder.GetString(28920819)
            },
            {
                StringDecoder.GetString(28919828),
                StringDecoder.GetString(28919840)
            },
            {
                StringDecoder.GetString(28919858),
                StringDecoder.GetString(28919893)
            },
            {
                StringDecoder.GetString(28919924),
                StringDecoder.GetString(28853264)
            },
            {
                StringDecoder.GetString(28919936),
                StringDecoder.GetString(28919963)
            }
        };
        instance.AddStrings(dictionary);
    }
}
