/// <summary>
/// Wraps a Java ad slot description built through JNI. Its Builder forwards a slot id, an
/// orientation integer, a user id and a media-extra string to the Java builder, and each setter
/// returns the same C# Builder for chaining. Build wraps the resulting Java object, and Handle
/// gives assembly-internal code access to that object.
/// </summary>
public class WNAdSlot
{
    

        private UnityEngine.AndroidJavaObject wna;
        internal WNAdSlot(UnityEngine.AndroidJavaObject wna)
        {
            this.wna = wna;
          
        }
        internal UnityEngine.AndroidJavaObject Handle => wna;
        //构建
        public sealed class Builder
        {
            private UnityEngine.AndroidJavaObject builder;

            public Builder()
            {
               
                builder = new UnityEngine.AndroidJavaObject("com.wannuosili.sdk.WNAdSlot$Builder");
            }

            public WNAdSlot.Builder SetSlotId(string codeId)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("setSlotId", codeId);
                return this;
            }
           
            public WNAdSlot.Builder SetOrientation(int orientation)
            {
                // The int is passed through unchanged; its meaning is defined on the Java side.
                builder.Call<UnityEngine.AndroidJavaObject>("setOrientation", orientation);
                return this;
            }
            public WNAdSlot.Builder SetUserId(string userId)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("setUserId", userId);
                return this;
            }
            public WNAdSlot.Builder SetMediaExtra(string mediaExtra)
            {
                builder.Call<UnityEngine.AndroidJavaObject>("setMediaExtra", mediaExtra);
                return this;
            }
            public WNAdSlot Build()
            {
               
                return new WNAdSlot(builder.Call<UnityEngine.AndroidJavaObject>("build"));
            }
        }

   
}
