public class SdkConfig
{
    
        private UnityEngine.AndroidJavaObject wna;
        internal SdkConfig(UnityEngine.AndroidJavaObject wna)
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
               
                builder = new UnityEngine.AndroidJavaObject("com.kwad.sdk.api.SdkConfig$Builder");
            }
            public SdkConfig.Builder AppId(string codeId)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("appId", codeId); 
               return this;
            }

            public SdkConfig.Builder SetDebug(bool Activity)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("debug", Activity);
                return this;
            }

            public SdkConfig Build()
            {
               
                return new SdkConfig(builder.Call<UnityEngine.AndroidJavaObject>("build"));
            }
        }

   
}
