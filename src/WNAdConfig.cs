/// <summary>
/// Wraps a Java ad configuration object built through JNI. The nested Builder creates the Java
/// builder and forwards an app id and an Android context to it. Build wraps whatever the Java build
/// call returns, and the internal Handle exposes that object inside the assembly.
/// </summary>
public sealed class WNAdConfig
{


        private UnityEngine.AndroidJavaObject wna;
        internal WNAdConfig(UnityEngine.AndroidJavaObject wna)
        {
            this.wna = wna;
            UnityEngine.Debug.Log("new 新对象完成");
        }
        internal UnityEngine.AndroidJavaObject Handle => wna;
        //构建
        public sealed class Builder
        {
            private UnityEngine.AndroidJavaObject builder;

            public Builder()
            {
               
                builder = new UnityEngine.AndroidJavaObject("com.wannuosili.sdk.WNAdConfig$Builder");
                UnityEngine.Debug.Log("new 新对象");
            }

            public WNAdConfig.Builder SetAppId(string appId)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("setAppId", appId);
                UnityEngine.Debug.Log("设置id");
                return this;
            }
            public WNAdConfig.Builder SetContext(UnityEngine.AndroidJavaObject Activity) 
            {
                // Setters call the Java builder for its side effect and return this C# wrapper, so
                // calls can chain in any order before Build.
                builder.Call<UnityEngine.AndroidJavaObject>("setContext", Activity);
                return this;
            }


            public WNAdConfig Build()
            {
               
                return new WNAdConfig(builder.Call<UnityEngine.AndroidJavaObject>("build"));
            }
        }

   
}
