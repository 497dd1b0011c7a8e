using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;

namespace Infragistics.Olap
{
    /// <summary>
    /// Represents a wrapper around <see cref="System.Reflection.Emit"/> functionalities
    /// </summary>
    public class DynamicTypeBuilder
    {
        /// <summary>
        /// Guards Initialize so the assembly, module and type builders are created once per
        /// instance.
        /// </summary>
        private bool _initialized;

        /// <summary>
        /// Gets or sets the name of the dynamic assembly.
        /// </summary>
        public string DynamicAssemblyName { get; set; }

        /// <summary>
        /// Gets or sets the name of the dynamic type
        /// </summary>
        public string DynamicTypeName { get; set; }

        /// <summary>
        /// Gets or sets the attributes of the dynamic type.
        /// </summary>
        public TypeAttributes Attributes
        {
            get
            {
                return _attributes;
            }
            set
            {
                _attributes = value;
            }
        }
        private TypeAttributes _attributes = TypeAttributes.Public;
        
        /// <summary>
        /// Gets the <see cref="System.Reflection.AssemblyName"/> instance associated with this instance.
        /// </summary>
        public AssemblyName AssemblyName { get; private set; }

        /// <summary>
        /// Gets the <see cref="System.Reflection.Emit.AssemblyBuilder">AssemblyBuilder</see> instance associated with this instance.
        /// </summary>
        public AssemblyBuilder AssemblyBuilder { get; private set; }

        /// <summary>
        /// Gets the <see cref="System.Reflection.Emit.ModuleBuilder">ModuleBuilder</see> instance associated with this instance.
        /// </summary>
        public ModuleBuilder ModuleBuilder { get; private set; }

        /// <summary>
        /// Gets the <see cref="TypeBuilder">TypeBuilder</see> instance associated with this instance.
        /// </summary>
        public TypeBuilder TypeBuilder { get; private set; }

        /// <summary>
        /// Creates all the necessary - <see cref="AssemblyBuilder"/>, <see cref="ModuleBuilder"/> and <see cref="TypeBuilder"/> instances.
        /// </summary>
        private void Initialize()
        {
            if (!this._initialized)
            {
                this.AssemblyName = new AssemblyName(this.DynamicAssemblyName);
                // Run access gives an in-memory assembly that can be executed but not saved.
                this.AssemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(this.AssemblyName, AssemblyBuilderAccess.Run);
                this.ModuleBuilder = this.AssemblyBuilder.DefineDynamicModule(this.AssemblyName.Name);
                // The type is defined with the Attributes value current at the first GenerateType
                // call; later changes to Attributes or the names have no effect.
                this.TypeBuilder = this.ModuleBuilder.DefineType(this.DynamicTypeName, this.Attributes);

                this._initialized = true;
            }
        }

        /// <summary>
        /// Generates a new type based on the passed in properties.
        /// </summary>
        /// <param name="properties">The list of properties that will be created on the dynamic type.</param>
        /// <returns>The generated type.</returns>
        public Type GenerateType(IList<DynamicTypePropertyInfo> properties)
        {
            // A TypeBuilder can be completed only once, so a second GenerateType call on the same
            // instance reaches CreateType on a type that is already created.
            this.Initialize();

            // SpecialName and HideBySig are the flags the get_/set_ accessor methods of a property
            // carry.
            var methodAttributes = MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig;

            FieldBuilder fieldBuilder;
            PropertyBuilder propertyBuilder;
            MethodBuilder methodBuilder;
            ILGenerator methodIlGenerator;

            CustomAttributeBuilder attributeBuilder;
            foreach (DynamicTypePropertyInfo property in properties)
            {
                // Each property gets a private backing field named by FieldName; two properties
                // whose names give the same field name produce duplicate field definitions.
                fieldBuilder = this.TypeBuilder.DefineField(property.FieldName, property.PropertyType, FieldAttributes.Private);

                propertyBuilder = this.TypeBuilder.DefineProperty(property.PropertyName, PropertyAttributes.HasDefault, property.PropertyType, null);
                // The getter loads "this", reads the backing field and returns it.
                methodBuilder = this.TypeBuilder.DefineMethod("get_" + property.PropertyName, methodAttributes, property.PropertyType, Type.EmptyTypes);
                methodIlGenerator = methodBuilder.GetILGenerator();
                methodIlGenerator.Emit(OpCodes.Ldarg_0);
                methodIlGenerator.Emit(OpCodes.Ldfld, fieldBuilder); //Load field from passed reference
                methodIlGenerator.Emit(OpCodes.Ret); //Return
                propertyBuilder.SetGetMethod(methodBuilder);

                // When HasSetter is false the generated property is read-only and its field keeps
                // its default value.
                if (property.HasSetter)
                {
                    methodBuilder = this.TypeBuilder.DefineMethod("set_" + property.PropertyName, methodAttributes, null, new Type[] { property.PropertyType });

                    methodIlGenerator = methodBuilder.GetILGenerator();
                    methodIlGenerator.Emit(OpCodes.Ldarg_0);
                    // Loads "this" and the value argument in the order Stfld expects.
                    methodIlGenerator.Emit(OpCodes.Ldarg_1);
                    methodIlGenerator.Emit(OpCodes.Stfld, fieldBuilder);
                    methodIlGenerator.Emit(OpCodes.Ret);
                    propertyBuilder.SetSetMethod(methodBuilder);
                }

                // Attributes are applied to the property itself; each builder's Build runs here,
                // so its constructor mismatches surface during type generation.
                foreach (DynamicCustomAttributeBuilder dynamicCustomAttributeBuilder in property.DynamicCustomAttributeBuilders)
                {
                    attributeBuilder = dynamicCustomAttributeBuilder.Build();
                    propertyBuilder.SetCustomAttribute(attributeBuilder);
                }
            }

            // No constructor is defined, so the created type gets the default public parameterless
            // one.
            return this.TypeBuilder.CreateType();
        }
    }
}
