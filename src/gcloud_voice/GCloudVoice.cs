/*
 * Hands out one shared voice engine, creating a GCloudVoiceEngine on the first GetEngine call and
 * returning that same instance on every later call.
 */
namespace gcloud_voice
{
    class GCloudVoice
    {
        private static IGCloudVoice instance;
        public static IGCloudVoice GetEngine()
        {
            if(instance == null)
            {
                instance = new GCloudVoiceEngine();
            }

            return instance;
        }
    }
}
