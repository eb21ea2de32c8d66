using UnityEngine;
using Gameplay;

namespace GameBase
{
    sealed class WeaponCameraRevert : MonoBehaviour,ObNPMemberBase
    {
        public bool isEditWeaponCamera;

        /// <summary>
        /// Field initializers pull these tuning values from ConstantTable when each component
        /// instance is constructed.
        /// </summary>
        public float speedBobWeightConst = ConstantTable.GetFloat(89564);

        public float speedBobWeightScale = ConstantTable.GetFloat(89568);

        public float ampBobWeightConst = ConstantTable.GetFloat(89572);

        public float ampBobWeightScale = ConstantTable.GetFloat(89576);

        public float[] bobAmp;

        public float[] bobDamp;

        public float weaponCamFOVAim = ConstantTable.GetFloat(89620);

        public float laserLength = ConstantTable.GetFloat(89624);

        /// <summary>
        /// Sizes bobAmp and bobDamp from table values and fills two slots in each; the slot indices
        /// also come from the table, so they must fall inside the allocated length or an
        /// IndexOutOfRangeException is thrown.
        /// </summary>
        public WeaponCameraRevert()
        {
            bobAmp = new float[ConstantTable.GetInt(89580)];
            bobAmp[ConstantTable.GetInt(89584)] = ConstantTable.GetFloat(89588);
            bobAmp[ConstantTable.GetInt(89592)] = ConstantTable.GetFloat(89596);

            bobDamp = new float[ConstantTable.GetInt(89600)];
            bobDamp[ConstantTable.GetInt(89604)] = ConstantTable.GetFloat(89608);
            bobDamp[ConstantTable.GetInt(89612)] = ConstantTable.GetFloat(89616);
        }

        public void OnPreCull()
        {
            // Resetting both matrices every frame means the scale below starts from Unity's
            // default projection rather than compounding on the previous frame's altered matrix.
            GetComponent<Camera>().ResetWorldToCameraMatrix();
            GetComponent<Camera>().ResetProjectionMatrix();
            // Only when the editor config value equals the table constant is the projection
            // post-multiplied by a scale, which scales view-space coordinates before projection.
            if (
                    ConfigData.Instance.GetValue (
                        ConfigData.ConfigEnum.bIsEditorEnum
                    )
                    == ConstantTable.GetInt(89524)
                )
                GetComponent<Camera>().projectionMatrix = 
                    GetComponent<Camera>().projectionMatrix * 
                        Matrix4x4.Scale(
                            new Vector3(
                                ConstantTable.GetFloat(89528),
                                ConstantTable.GetFloat(89532),
                                ConstantTable.GetFloat(89536)
                            )
                        );
        }
        /// <summary>
        /// Turns on reversed backface culling for this camera's render; the argument always
        /// evaluates to true because `true ||` short-circuits.
        /// </summary>
        public void OnPreRender()
        {
            if (
                    ConfigData.Instance.GetValue (
                        ConfigData.ConfigEnum.bIsEditorEnum
                    )
                        ==1
                )
                GL.SetRevertBackfacing (true || 431 == 1);
          
        }
        /// <summary>
        /// Restores normal culling after rendering, under the same condition as OnPreRender, since
        /// the argument evaluates to false.
        /// </summary>
        public void OnPostRender()
        {
            if (
                    ConfigData.Instance.GetValue (
                        ConfigData.ConfigEnum.bIsEditorEnum
                    ) == 1 
                )
                GL.SetRevertBackfacing (false || 534 == 1 );


        }


    }
}
