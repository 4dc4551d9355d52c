/*
 * Wraps a type's descriptor so that reflection-based consumers such as the property grid and
 * data-bound grids see public instance fields as if they were properties. The provider chains to
 * the type's existing provider and wraps each descriptor it returns. The wrapper appends one
 * FieldPropertyDescriptor per public field and sorts the combined list by inheritance depth. It
 * only takes effect once attached to a type, through TypeDescriptor.AddProvider or the
 * TypeDescriptionProvider attribute.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Model.Configurations
{
    /// <summary>
    /// Shows a type's public fields beside its properties in the property grid and the grids,
    /// the members of base types first.
    /// </summary>
    public class FieldsToPropertiesTypeDescriptionProvider : TypeDescriptionProvider
    {
        public static Configuration SelectedConfiguration { get; set; }

        /// <summary>
        /// Passing the type's current provider as parent makes every other descriptor service
        /// delegate to it; only GetTypeDescriptor is overridden.
        /// </summary>
        public FieldsToPropertiesTypeDescriptionProvider(Type type)
            : base(TypeDescriptor.GetProvider(type))
        {
        }

        public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
        {
            // The parent descriptor supplies the real properties; objectType, not the instance's
            // runtime type, decides which fields are added.
            return new FieldsToPropertiesTypeDescriptor(base.GetTypeDescriptor(objectType, instance), objectType);
        }

        private class FieldsToPropertiesTypeDescriptor : CustomTypeDescriptor
        {
            private readonly Type _type;

            public FieldsToPropertiesTypeDescriptor(ICustomTypeDescriptor parent, Type type)
                : base(parent)
            {
                _type = type;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                var properties = new List<PropertyDescriptor>();
                foreach (PropertyDescriptor property in base.GetProperties(attributes))
                {
                    properties.Add(property);
                }
                // GetFields with Public and Instance also returns public fields inherited from
                // base classes, each with its own DeclaringType, which the depth sort then uses.
                foreach (FieldInfo field in _type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    properties.Add(new FieldPropertyDescriptor(field));
                }
                // The base type's members come first, in their own order, so a subclass keeps the
                // base's columns where the grid found them (Mono's grid binds them by position).
                return new PropertyDescriptorCollection(properties.OrderBy(p => Depth(p.ComponentType)).ToArray());
            }

            /// <summary>
            /// Counts the type and its ancestors up to object: object gives 1, Configuration 2 and
            /// ScalarMeasurementConfiguration 3, so members declared in base types sort first.
            /// </summary>
            private static int Depth(Type type)
            {
                int depth = 0;
                for (; type != null; type = type.BaseType)
                {
                    depth++;
                }
                return depth;
            }
        }

        /// <summary>
        /// Presents one field as a property: reads and writes go straight to the field through
        /// reflection, readonly fields show as read-only, and reset and serialization are turned
        /// off.
        /// </summary>
        private class FieldPropertyDescriptor : PropertyDescriptor
        {
            private readonly FieldInfo _field;

            public FieldPropertyDescriptor(FieldInfo field)
                : base(field.Name, null)
            {
                _field = field;
            }

            public override Type ComponentType { get { return _field.DeclaringType; } }
            /// <summary>
            /// IsInitOnly is true for readonly fields, so the grid does not offer to edit them.
            /// </summary>
            public override bool IsReadOnly { get { return _field.IsInitOnly; } }
            public override Type PropertyType { get { return _field.FieldType; } }
            public override bool CanResetValue(object component) { return false; }
            public override void ResetValue(object component) { }
            public override bool ShouldSerializeValue(object component) { return false; }
            public override object GetValue(object component) { return _field.GetValue(component); }

            public override void SetValue(object component, object value)
            {
                _field.SetValue(component, value);
                // Raises the descriptor's change notification so that controls which subscribed
                // through AddValueChanged refresh after a write.
                OnValueChanged(component, EventArgs.Empty);
            }
        }
    }
}
