/*
 * Builds Spine region attachments from standalone Unity textures and swaps them into a skeleton's
 * current skin under a named slot. CreateRegion wraps a texture in a one-page atlas region
 * covering the whole image. The attachment builders then either copy placement from an existing
 * region attachment or lay out a fresh quad from the texture size, and give the region's page a
 * new Sprites/Default material holding the texture. The SetSingleAttachment methods pick a builder
 * by whether an old attachment is passed, then replace the skin entry and reset and reapply the
 * pose. Each public operation has matching overloads for SkeletonAnimation and SkeletonGraphic
 * with the same logic.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System.IO;
using Spine.Unity.Modules.AttachmentTools;

namespace SydaTia.Game
{
    public static class SpineHelper
    {
        /// <summary>
        /// The region spans the full texture with no rotation, so its packed and original sizes
        /// match. Its page is named after the texture and clamps at the edges.
        /// </summary>
        static public AtlasRegion CreateRegion(Texture2D texture)
        {
            AtlasRegion region = new AtlasRegion();
            region.width = texture.width;
            region.height = texture.height;
            region.originalWidth = texture.width;
            region.originalHeight = texture.height;
            region.rotate = false;
            region.page = new AtlasPage();
            region.page.name = texture.name;
            region.page.width = texture.width;
            region.page.height = texture.height;
            region.page.uWrap = Spine.TextureWrap.ClampToEdge;
            region.page.vWrap = Spine.TextureWrap.ClampToEdge;

            return region;
        }

        /// <summary>
        /// Returns null when the slot or texture is null. If the slot currently shows a region
        /// attachment, that attachment's placement is kept; otherwise a new quad sized to the
        /// texture is built.
        /// </summary>
        static public RegionAttachment CreateRegionAttachmentByTexture(Slot slot, Texture2D texture)
        {
            if (slot == null)
                return null;
            RegionAttachment oldAtt = slot.Attachment as RegionAttachment;
            if (texture == null)
                return null;

            RegionAttachment att = new RegionAttachment(texture.name);
            att.RendererObject = CreateRegion(texture);
            if (oldAtt != null)
                CopyAttachment(oldAtt, att);
            else
            {
                AtlasRegion reg = att.RendererObject as AtlasRegion;

                att.Width = reg.originalWidth;
                att.Height = reg.originalHeight;
                // The eight corner values (bottom-left, upper-left, upper-right, bottom-right) of
                // the quad, centred on the attachment and moved by the region's offset.
                float halfW = reg.originalWidth * 0.5f, halfH = reg.originalHeight * 0.5f;
                // For example, a 64×32 texture with zero region offsets gives corners at x = ±32
                // and y = ±16.
                att.offset = new float[8] { reg.offsetX - halfW, reg.offsetY - halfH, reg.offsetX - halfW, reg.offsetY + halfH,
                    reg.offsetX + halfW, reg.offsetY + halfH, reg.offsetX + halfW, reg.offsetY - halfH };
                att.Path = reg.page.name;
                att.X = 0;
                att.y = 0;
                att.Rotation = 0;
                att.ScaleX = 1;
                att.ScaleY = 1;
                // The UVs map the whole texture, matching the single-texture region built above.
                att.SetUVs(0f,1f,1f,0f,false);
            }

            // Each call creates a new material. Storing it as the page's renderer object is how
            // the Spine renderer finds the texture to draw.
            Material mat = new Material(Shader.Find("Sprites/Default"));
            mat.mainTexture = texture;

            (att.RendererObject as AtlasRegion).page.rendererObject = mat;

            return att;
        }

        /// <summary>
        /// Same as the texture-based builder, but geometry always comes from the given attachment.
        /// Any null argument yields null.
        /// </summary>
        static public RegionAttachment CreateRegionAttachmentByOld(RegionAttachment oldAtt, Slot slot, Texture2D texture)
        {
            if (oldAtt == null)
                return null;
            if (slot == null)
                return null;
            if (texture == null)
                return null;

            RegionAttachment att = new RegionAttachment(texture.name);
            att.RendererObject = CreateRegion(texture);
            CopyAttachment(oldAtt, att);

            Material mat = new Material(Shader.Find("Sprites/Default"));
            mat.mainTexture = texture;

            (att.RendererObject as AtlasRegion).page.rendererObject = mat;

            return att;
        }

        /// <summary>
        /// Copies size, corner offsets, path, position, rotation and scale, then resets the UVs to
        /// cover the new texture. The offset array is assigned by reference, so both attachments
        /// share it.
        /// </summary>
        static void CopyAttachment(RegionAttachment oldAtt, RegionAttachment att)
        {
            att.Width = oldAtt.Width;
            att.Height = oldAtt.Height;
            att.offset = oldAtt.offset;
            att.Path = oldAtt.Path;
            att.X = oldAtt.X;
            att.y = oldAtt.Y;
            att.Rotation = oldAtt.Rotation;
            att.ScaleX = oldAtt.ScaleX;
            att.ScaleY = oldAtt.ScaleY;
            att.SetUVs(0f, 1f, 1f, 0f, false);
        }

        /// <summary>
        /// Nothing changes when no attachment could be built or the slot name is not in the
        /// skeleton data. The new attachment is stored under the slot name itself, replacing any
        /// entry with that name when removeOld is set.
        /// </summary>
        static public void SetSingleAttachmentFromText(SkeletonAnimation anim, string slotName, Texture2D tex, RegionAttachment oldAtt = null, bool removeOld = true)
        {
            Slot slot = anim.Skeleton.FindSlot(slotName);
            RegionAttachment att = oldAtt == null ? CreateRegionAttachmentByTexture(slot, tex) : CreateRegionAttachmentByOld(oldAtt, slot, tex);
            Skin skin = anim.Skeleton.Skin;
            SkeletonData skeletonData = anim.SkeletonDataAsset.GetSkeletonData(true);
            int slotIndex = skeletonData.FindSlotIndex(slotName);

            if (att != null && slotIndex > -1)
            {
                if (removeOld)
                    SkinUtilities.RemoveAttachment(skin, slotIndex, slotName);
                skin.AddAttachment(slotIndex, slotName, att);

                // Resetting to setup pose makes the slots take their attachments from the skin
                // again. Reapplying the animation state then restores the current animated pose.
                anim.Skeleton.SetSlotsToSetupPose();
                anim.AnimationState.Apply(anim.Skeleton);
            }
        }

        /// <summary>
        /// Same sequence as the SkeletonAnimation overload, applied to a SkeletonGraphic.
        /// </summary>
        static public void SetSingleAttachmentFromTextGraphic(SkeletonGraphic anim, string slotName, Texture2D tex, RegionAttachment oldAtt = null, bool removeOld = true)
        {
            Slot slot = anim.Skeleton.FindSlot(slotName);
            RegionAttachment att = oldAtt == null ? CreateRegionAttachmentByTexture(slot, tex) : CreateRegionAttachmentByOld(oldAtt, slot, tex);
            Skin skin = anim.Skeleton.Skin;
            SkeletonData skeletonData = anim.SkeletonDataAsset.GetSkeletonData(true);
            int slotIndex = skeletonData.FindSlotIndex(slotName);

            if (att != null && slotIndex > -1)
            {
                if (removeOld)
                    SkinUtilities.RemoveAttachment(skin, slotIndex, slotName);
                skin.AddAttachment(slotIndex, slotName, att);

                anim.Skeleton.SetSlotsToSetupPose();
                anim.AnimationState.Apply(anim.Skeleton);
            }
        }

        /// <summary>
        /// Returns null when the slot is missing or its current attachment is not a region
        /// attachment.
        /// </summary>
        static public RegionAttachment GetSlotAttachment(SkeletonAnimation anim, string slotName)
        {
            Slot slot = anim.Skeleton.FindSlot(slotName);
            if (slot != null)
                return slot.Attachment as RegionAttachment;
            else
                return null;
        }


        static public RegionAttachment GetSlotAttachment(SkeletonGraphic anim, string slotName)
        {

            Slot slot = anim.Skeleton.FindSlot(slotName);
            if (slot != null)
                return slot.Attachment as RegionAttachment;
            else
                return null;
        }

        /// <summary>
        /// Removes the skin entry named after the slot and resets to setup pose, without reapplying
        /// the animation state. Unknown slot names are ignored.
        /// </summary>
        public static void RemoveSlotAttachment(SkeletonAnimation anim, string slot)
        {
            SkeletonData skeletonData = anim.SkeletonDataAsset.GetSkeletonData(true);
            int slotIndex = skeletonData.FindSlotIndex(slot);
            if (slotIndex > -1)
            {
                SkinUtilities.RemoveAttachment(anim.Skeleton.Skin, slotIndex, slot);
                anim.Skeleton.SetSlotsToSetupPose();
            }
        }

        /// <summary>
        /// Same as the SkeletonAnimation overload, for a SkeletonGraphic.
        /// </summary>
        public static void RemoveSlotAttachment(SkeletonGraphic anim, string slot)
        {
            SkeletonData skeletonData = anim.SkeletonDataAsset.GetSkeletonData(true);
            int slotIndex = skeletonData.FindSlotIndex(slot);
            if (slotIndex > -1)
            {
                SkinUtilities.RemoveAttachment(anim.Skeleton.Skin, slotIndex, slot);
                anim.Skeleton.SetSlotsToSetupPose();
            }
        }
    }
}
