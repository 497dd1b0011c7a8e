/*
 * Emits a new in-memory type whose properties are plain getters and setters over private backing
 * fields. GenerateType first creates the dynamic assembly, module and type builder from
 * DynamicAssemblyName, DynamicTypeName and Attributes. Then, for each DynamicTypePropertyInfo, it
 * defines a field named by its FieldName, a property, a getter, an optional setter and the
 * property's custom attributes. Finally it calls CreateType. The builders are made on the first
 * GenerateType call and stay in the public properties afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Reflection;

namespace Infragistics.Olap
{
    public class DynamicTypeBuilder
    {
        #region variables

        /// <summary>
        /// Set by the first Initialize; after that, changing the name properties or Attributes has
        /// no effect on the builders already created.
        /// </summary>
        private bool _initialized;
        private TypeAttributes _attributes = TypeAttributes.Public;

        #endregion

        #region initializations
        
        #endregion

        #region Ctors

        public string DynamicAssemblyName { get; set; }

        public string DynamicTypeName { get; set; }

        public TypeAttributes Attributes
        {
            get
            {
                return _attributes;
            }
            set { _attributes = value; }
        }

        public AssemblyName AssemblyName
        {
            get;
			private set;
        }

        public AssemblyBuilder AssemblyBuilder
        {
            get;
			private set;
        }

        public ModuleBuilder ModuleBuilder
        {
            get;
			private set;
        }

        public TypeBuilder TypeBuilder
        {
            get;
			private set;
        }

        #endregion

        #region PrivateMethods

        private void Initialize()
        {
            if (!_initialized)
            {
                this.AssemblyName = new AssemblyName(this.DynamicAssemblyName);
                // AssemblyBuilderAccess.Run keeps the assembly in memory for execution only; it
                // cannot be saved to disk.
                this.AssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(AssemblyName, AssemblyBuilderAccess.Run);
                this.ModuleBuilder = AssemblyBuilder.DefineDynamicModule(AssemblyName.Name);
                this.TypeBuilder = ModuleBuilder.DefineType(DynamicTypeName, this.Attributes);
                _initialized = true;
            }
        }

        #endregion

        #region PublicMethods

        public Type GenerateType(IList<DynamicTypePropertyInfo> properties)
        {
            Initialize();

            // FamANDAssem (2) combined with Family (4) gives 6, the Public value of the member
            // access mask, so the accessors come out public. SpecialName and HideBySig mark them
            // as property accessors. Getters and setters both use these attributes.
            var setPropMthdAttr =
                  MethodAttributes.FamANDAssem
                | MethodAttributes.Family
                | MethodAttributes.SpecialName
                | MethodAttributes.HideBySig;

            ILGenerator getIL, setIL;
            FieldBuilder field;
            PropertyBuilder customProp;
            MethodBuilder getPropMthdBldr, setPropMthdBldr;
            CustomAttributeBuilder csAttrBlder;
            foreach (var propertyInfo in properties)
            {
                // build the field
                field = TypeBuilder.DefineField(propertyInfo.FieldName, propertyInfo.PropertyType, FieldAttributes.Private);

                // define the property
                customProp = this.TypeBuilder.DefineProperty(propertyInfo.PropertyName,
                        PropertyAttributes.HasDefault,
                        propertyInfo.PropertyType,
                        null);

                // First, we'll define the behavior of the "get" property as a method.
                getPropMthdBldr = TypeBuilder.DefineMethod("get_" + propertyInfo.PropertyName, setPropMthdAttr, propertyInfo.PropertyType, Type.EmptyTypes);
                // The getter body loads this, reads the backing field and returns it, the same as
                // return this._field.
                getIL = getPropMthdBldr.GetILGenerator();

                getIL.Emit(OpCodes.Ldarg_0);
                getIL.Emit(OpCodes.Ldfld, field);
                getIL.Emit(OpCodes.Ret);

                customProp.SetGetMethod(getPropMthdBldr);

                // Now, we'll define the behavior of the "set" property as a method.
                if (propertyInfo.HasSetter)
                {
                    // Takes one argument of the property type and returns void; when HasSetter is
                    // false the property is read-only.
                    setPropMthdBldr = this.TypeBuilder.DefineMethod("set_" + propertyInfo.PropertyName, setPropMthdAttr, null, new Type[] { propertyInfo.PropertyType });
                    setIL = setPropMthdBldr.GetILGenerator();

                    // Loads this and the incoming value, then stores the value into the backing
                    // field.
                    setIL.Emit(OpCodes.Ldarg_0);
                    setIL.Emit(OpCodes.Ldarg_1);
                    setIL.Emit(OpCodes.Stfld, field);
                    setIL.Emit(OpCodes.Ret);

                    customProp.SetSetMethod(setPropMthdBldr);
                }

                // last, we apply the custom attributes to the property.
                foreach (var attributeBuilder in propertyInfo.DynamicCustomAttributeBuilders)
                {
                    csAttrBlder = attributeBuilder.Build();
                    customProp.SetCustomAttribute(csAttrBlder);
                }
            }

            // CreateType finalises the TypeBuilder and returns the usable runtime Type.
            return TypeBuilder.CreateType();
        }

        #endregion
    }
}
