/// <summary>
/// Wraps a Java SDK configuration object created through JNI. Builder constructs the Java builder
/// class named in its constructor and forwards the appId and debug settings to it. Build calls the
/// Java build method and wraps the returned object, and Handle exposes it within the assembly.
/// </summary>
public class SdkConfig
{
    
        private UnityEngine.AndroidJavaObject handle;
        internal SdkConfig(UnityEngine.AndroidJavaObject handle)
        {
            this.handle = handle;
            UnityEngine.Debug.Log("new 新对象完成");
        }
        internal UnityEngine.AndroidJavaObject Handle => handle;
        //构建
        public sealed class Builder
        {
            private UnityEngine.AndroidJavaObject builder;

            public Builder()
            {
               
                builder = new UnityEngine.AndroidJavaObject("com.kwad.sdk.api.SdkConfig$Builder");
            }
            public SdkConfig.Builder AppId(string appId)
            {
                // The Java call's return value is discarded; the same C# Builder is returned so
                // calls can chain.
                builder.Call<UnityEngine.AndroidJavaObject>("appId", appId); 
               return this;
            }

            public SdkConfig.Builder SetDebug(bool debug)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("debug", debug);
                return this;
            }

            public SdkConfig Build()
            {
               
                return new SdkConfig(builder.Call<UnityEngine.AndroidJavaObject>("build"));
            }
        }

   
}
