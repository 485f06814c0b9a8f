/*
 * Serializes XSIAnimationData into compiled XNA content as one flat sequence of WriteObject calls.
 * The order is the first header, the inverse bind pose count and matrices, the bone names, and the
 * second header. Then come the animation count and each animation with its channels and keyframes,
 * and finally the third header. The reader named by GetRuntimeReader has to read values back in
 * exactly this order and with the same types.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;


namespace RenveBex.Torque.T3D
{
    [ContentTypeWriter]
    public class XSIAnimationDataWriter : ContentTypeWriter<XSIAnimationData>
    {
        protected override void Write(ContentWriter output, XSIAnimationData value)
        {
            output.WriteObject(value.Header1);

            output.WriteObject(value.BoneInvBindPoses.Count);

            foreach(Matrix m in value.BoneInvBindPoses)
                output.WriteObject(m);

            // No separate count precedes the bone names, so reading them back relies on a count
            // already written, such as the bind pose count.
            foreach (string s in value.BoneNames)
                output.WriteObject(s);

            output.WriteObject(value.Header2);

            output.WriteObject(value.AnimationContentDictionary.Count);
            
           
            int count;
         
            // Each animation writes its dictionary key and then its own Name, since the two are
            // stored separately. Its duration and channel count follow.
            foreach(KeyValuePair<string,AnimationContent> kvp in value.AnimationContentDictionary){
                output.WriteObject(kvp.Key);
                output.WriteObject(kvp.Value.Name);
                output.WriteObject(kvp.Value.Duration);

                output.WriteObject(kvp.Value.Channels.Count);

                foreach (KeyValuePair<string, AnimationChannel> kvp2 in kvp.Value.Channels)
                {
                    output.WriteObject(kvp2.Key);
                    output.WriteObject(kvp2.Value.Count);

                    // Keyframes are written as Time then Transform pairs. For example, a channel
                    // with 3 keyframes writes its name, the count 3, and then six values.
                    for(count=0;count<kvp2.Value.Count;count++)
                    {
                        output.WriteObject(kvp2.Value[count].Time);
                        output.WriteObject(kvp2.Value[count].Transform);
                    }
                }
            }
            
           

            output.WriteObject(value.Header3);
            
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return typeof(XSIAnimationDataReader).AssemblyQualifiedName;
        }
    }
}
